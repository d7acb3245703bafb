/*
 * A buff weapon that adds 5 to a target weapon's attack range and then runs the base class's buff
 * logic. BuffBeforeCheck rejects any target whose range has already reached its limit.
 */
using Godot;
using Empty.preform.global_node.weapon_node;

namespace Empty.preform.weapon.gem_blue;

public partial class WeaponGemBlue : BaseWeapon
{
    public static string Path = "res://preform/weapon/gem_blue/WeaponGemBlue.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.GemBlue;

    public override string Describe { get; set; } = "蓝宝石 武器攻击距离+5";

    public override WeaponType WeaponType { get; set; } = WeaponType.Buff;

    private PackedScene _buffScene = GD.Load<PackedScene>("res://preform/effect/buff/BuffAdd.tscn");

    public override void BuffActivation(BaseWeapon target)
    {
        target.UpdateAttackRange(5);
        base.BuffActivation(target);
    }

    public override bool BuffBeforeCheck(BaseWeapon target)
    {
        // This only compares the range with the cap. For example, range 8 with limit 10 returns
        // true, while 10 or 12 returns false.
        if (target.AttackRange >= target.AttackRangeLimit)
        {
            return false;
        }

        return true;
    }
}
