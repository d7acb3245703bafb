/*
 * Defines a pistol that turns its animated sprite toward the target, kicks it back and fires a gun
 * bullet on each attack. It holds 15 rounds, and reloading resets its rotation and plays a reload
 * animation. With its star active, some shots deal ten times the shown damage as a critical. It
 * also adds its own unlock case ahead of the base rule.
 */
using Godot;
using System.Runtime.CompilerServices;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.hit_text;
using Empty.preform.util;

namespace Empty.preform.weapon.fn509;

public partial class WeaponFn509 : BaseWeapon
{
    public static readonly string Path = "res://preform/weapon/fn509/WeaponFn509.tscn";
    public override WeaponNames WeaponName { get; set; } = WeaponNames.Fn509;

    public override float AttackRangeLimit { get; set; } = 110;

    public override int AttackSpeedLimit { get; set; } = 60;

    public override int BounceLimit { get; set; } = 3;

    public override string StarDescribe { get; set; } = "15% 概率打出超级暴击";

    public override int BulletCapacity { get; set; } = 15;

    public override int AttackSpeed { get; set; } = 40;

    public override float Damage { get; set; } = 11;

    public override float AttackRange { get; set; } = 80;

    public override string UnlockCondition { get; set; } = "击败10波敌人";
    protected override void Attack(Vector2 target)
    {
        // The sprite turns toward the target before the bullet is spawned, and base.Attack runs
        // last.
        AnimatedSprite.LookAt(target);
        WeaponUtil.GunRecoil(AnimatedSprite, 5f, 0.03f);
        GlobalBulletNode.CreateBullet(Empty.preform.bullet.gun_bullet.GunBullet.Path,this,ShootMarker2D.GlobalPosition,target,MaxBounces);
        base.Attack(target);
    }

    public override (float, DamageType) GetDamage()
    {
        // The 15 is the chance in percent that the star's super critical triggers.
        if (IsStar() && MathUtil.GetProbability(15))
        {
            // For example, a shown damage of 11 gives 110, tagged Critical. Otherwise the base
            // rule picks both the value and the type.
            return (ShowDamage() * 10,DamageType.Critical);
        }
        return base.GetDamage();
    }

    protected override void Reload()
    {
        base.Reload();
        // Clears the angle left by LookAt so the reload animation plays upright.
        AnimatedSprite.Rotation = 0;
        AnimatedSprite.Play("reload");
    }
    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // Passes only at exactly level 10 with vector true. Level 11, for example, fails here and
        // falls through to the base rule.
        if(gameData.GetGameLevel() == 10 && vector)
        {
            return true;
        }
        return base.UnlockWeapon(gameData,vector);
    }
}
