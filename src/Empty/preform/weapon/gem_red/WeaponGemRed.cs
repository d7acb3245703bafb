/*
 * A buff weapon that adds 1 to a target weapon's damage and then defers to the base class's buff
 * logic. It overrides no BuffBeforeCheck, so the base version applies. Its unlock rule reads the
 * Revolver kill statistic from the global game data.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;

namespace Empty.preform.weapon.gem_red;

public partial class WeaponGemRed : BaseWeapon
{
    public static string Path = "res://preform/weapon/gem_red/WeaponGemRed.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.GemRed;

    public override string Describe { get; set; } = "红宝石 武器攻击力+1";

    public override WeaponType WeaponType { get; set; } = WeaponType.Buff;

    private PackedScene _buffScene = GD.Load<PackedScene>("res://preform/effect/buff/BuffAdd.tscn");

    public override void BuffActivation(BaseWeapon target)
    {
        target.UpdateDamage(1);
        base.BuffActivation(target);
    }

    /// <summary>
    /// 解锁此武器的判断条件
    /// </summary>
    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        var killCount = StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Revolver);
        // Exactly 40 kills unlocks the weapon, while 39 falls through to base.UnlockWeapon.
        if (killCount >= 40)
        {
            return true;
        }

        return base.UnlockWeapon(gameData, vector);
    }

    public override string UnlockCondition { get; set; } = "使用左轮手枪击杀40个敌人";
}
