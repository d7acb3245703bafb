/*
 * Defines a buff weapon that raises another weapon's maximum bounce count by one when applied to
 * it. The pre-check refuses a target that has already reached its bounce limit. The weapon unlocks
 * from the kill count recorded for the green gem.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon;
using Empty.preform.weapon.util;

namespace Empty.preform.weapon.gem_yellow;

public partial class GemYellow : BaseWeapon
{
    public override WeaponType WeaponType { get; set; } = WeaponType.Buff;
    public static string Path = "res://preform/weapon/gem_yellow/GemYellow.tscn";
    public override WeaponNames WeaponName { get; set; } = WeaponNames.GemYellow;

    public override string Describe { get; set; } = "子弹弹跳次数+1";
    private PackedScene _buffScene = GD.Load<PackedScene>("res://preform/effect/buff/BuffAdd.tscn");

    public override void BuffActivation(BaseWeapon target)
    {
        // The bounce increase is applied before the base activation runs.
        target.UpdateMaxBounces(1);
        base.BuffActivation(target);
    }

    public override bool BuffBeforeCheck(BaseWeapon target)
    {
        // A full target fails the check without consulting the base check. For example, MaxBounces
        // 3 with BounceLimit 3 returns false.
        if (target.MaxBounces >= target.BounceLimit)
        {
            return false;
        }

        return base.BuffBeforeCheck(target);
    }

    public override string UnlockCondition { get; set; } = "使用25次绿宝石";

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        var killCount = StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.GemGreen);
        // Unlocks at 25 or more kills recorded for GemGreen, otherwise falls back to the base
        // rule.
        return killCount >= 25 || base.UnlockWeapon(gameData, vector);
    }
}
