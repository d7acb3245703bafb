/*
 * Wraps the TapTap SDK calls made through GodotTapTap.Instance. QuickCheck returns true when play
 * may start at once, either off Android or when config already records a pass. Otherwise it starts
 * an asynchronous anti-addiction check and returns false, and the result arrives through the SDK
 * callback. InitAd registers the ad app and one reward video ad, then sets a flag.
 */
using System;
using Empty.preform.global_node.game_data;
using Godot;

namespace Empty.scene.util;

public abstract class TapTapUtil
{
    private static bool _isInitAd;
    
    public static bool QuickCheck(GlobalGameData gameData)
    {
        // OS的名字不是Android就直接return了
        if (OS.GetName() != "Android")
        {
            return true;
        }
        
        var configData = gameData.GetConfigData();

        // 如果配置文件里有了值，那就直接return去
        if ((bool)configData.GetValue("TapTap", "AntiAddiction", false))
        {
            return true;
        }
            
        // 下面两个是tap的专用，抄代码的
        var userId = (string)configData.GetValue("TapTap", "unionId", "");
        if (string.IsNullOrEmpty(userId))
        {
            // The GUID is generated and saved only when none is stored, so later checks reuse the
            // same id.
            userId = Guid.NewGuid().ToString();
            configData.SetValue("TapTap", "unionId", userId);
            gameData.SetConfigData(configData);
        }

        GodotTapTap.Instance.QuickCheck(userId);

        return false;
    }

    public static void InitAd()
    {
        // 三个参数的:https://github.com/TapTap/tapsdk-godot
        // QTAppkey, 要玩的游戏的名字, 上面那玩意对应的key
        GodotTapTap.Instance.InitAd(0L, "塔防2048", "YOUR_TAPTAP_AD_APP_KEY");
        // OK不训人，他要个什么ID，给他，这一个激励视频的id
        GodotTapTap.Instance.InitRewardVideoAd(0, "解锁武器", "试用新武器", "YOUR_TAPTAP_AD_USER_ID");
        _isInitAd = true;
    }
}
