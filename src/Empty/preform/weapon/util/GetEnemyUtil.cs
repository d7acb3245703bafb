namespace Empty.preform.weapon.util;

using System.Collections.Generic;
using enemy;
using Godot;

/// <summary>
/// 获取敌人工具
/// </summary>
public abstract class GetEnemyUtil
{
    /// <summary>
    /// 随机获取一个敌人,排除传入的敌人场景
    /// </summary>
    /// <param name="enemies">场景中的敌人列表</param>
    /// <param name="excludeEnemy">排除敌人</param>
    /// <returns></returns>
    public static BaseEnemy GetRandomEnemy(List<BaseEnemy> enemies, BaseEnemy excludeEnemy = null)
    {
        // The work is done on a copy so the caller's list is never changed by the removal.
        var copyEnemies = new List<BaseEnemy>(enemies);
        // 场景中无敌人时,返回 null
        if (copyEnemies.Count == 0) return null;
        // 进行排除
        if (excludeEnemy != null) copyEnemies.Remove(excludeEnemy);
        // 可能排除之后为空
        if (copyEnemies.Count == 0) return null;
        // 获得随机敌人
        return copyEnemies[(int)GD.RandRange(0, copyEnemies.Count - 1)];
    }
}
