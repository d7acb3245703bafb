using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;

namespace Empty.preform.weapon.gem_green;

public partial class WeaponGemGreen : BaseWeapon
{
    public static string Path = "res://preform/weapon/gem_green/WeaponGemGreen.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.GemGreen;

    public override string Describe { get; set; } = "绿宝石 武器攻速+2";

    public override WeaponType WeaponType { get; set; } = WeaponType.Buff;

    private PackedScene _buffScene = GD.Load<PackedScene>("res://preform/effect/buff/BuffAdd.tscn");

    public override void BuffActivation(BaseWeapon target)
    {
        // Speed is raised by 2 per activation, as Describe says. The cap is only checked
        // beforehand, so the result can pass the limit.
        target.UpdateAttackSpeed(2);
        base.BuffActivation(target);
    }

    /// <summary>
    /// Refuses the buff once the target's attack speed is at or above AttackSpeedLimit. A value
    /// equal to the limit counts as capped.
    /// </summary>
    public override bool BuffBeforeCheck(BaseWeapon target)
    {
        if (target.AttackSpeed >= target.AttackSpeedLimit)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 解锁此武器的判断条件
    /// </summary>
    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // Reads the GemRed kill statistic. A count of 20 or more unlocks this gem, as
        // UnlockCondition says; otherwise the base rule applies.
        var killCount = StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.GemRed);
        if (killCount >= 20)
        {
            return true;
        }

        return base.UnlockWeapon(gameData, vector);
    }

    public override string UnlockCondition { get; set; } = "使用20次红宝石";
}
