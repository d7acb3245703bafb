/*
 * Reads how many kills the saved user data records for one weapon, so that weapon unlock checks
 * can compare the count with a threshold.
 */
using System.Collections.Generic;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;

namespace Empty.preform.weapon.util;

/// <summary>
/// 获取武器统计工具
/// </summary>
public abstract class StatisticsUtil
{
    /// <summary>
    /// 获取当前武器击杀记录
    /// </summary>
    /// <param name="gameData">全局数据</param>
    /// <param name="weaponName">武器名称</param>
    public static int GetWeaponKillCount(GlobalGameData gameData, WeaponNames weaponName)
    {
        // A weapon with no entry in the kill table gives 0 instead of throwing.
        return gameData.GetUserData().WeaponKillCount.GetValueOrDefault(weaponName);
    }
}
