/*
 * Triggers a short handheld vibration only when the global vibrate setting is on, and logs the
 * message instead of throwing if the platform call fails.
 */
using System;
using Empty.preform.global_node.game_data;
using Godot;

namespace Empty.preform.util;

public abstract class VibrateUtil
{
    /// <summary>
    /// 震动设置
    /// </summary>
    /// <param name="durationMs">震动时间(ms)</param>
    /// <param name="amplitude">强度(0-1)</param>
    public static void VibrateHandheld(int durationMs = 50, float amplitude = 0.3f)
    {
        if (!GlobalGameData.Vibrate) return;
        try
        {
            Input.VibrateHandheld(durationMs, amplitude);
        }
        catch (Exception e)
        {
            GD.Print("震动失败:", e.Message);
        }
    }
}
