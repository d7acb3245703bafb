/*
 * Sets up the Mac11 on top of BaseWeapon: each attack shifts the aim sideways at random, then
 * kicks back and spawns a gun bullet before the base attack runs. In star mode, damage upgrades
 * count double.
 */
using System;
using Empty.preform.bullet.gun_bullet;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.mac11;

public partial class WeaponMac11 : BaseWeapon
{
    public static String Path = "res://preform/weapon/mac11/WeaponMac11.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.Mac11;
    public override float AttackRangeLimit { get; set; } = 110;
    public override int AttackSpeedLimit { get; set; } = 100;
    public override int BounceLimit { get; set; } = 3;
    public override string StarDescribe { get; set; } = "伤害增加时 伤害增幅x2";
    public override int BulletCapacity { get; set; } = 18;
    public override int AttackSpeed { get; set; } = 55;
    public override float Damage { get; set; } = 9;
    public override float AttackRange { get; set; } = 90;
    protected override float RecoilForce { get; set; } = 1.5f;

    protected override void Attack(Vector2 target)
    {
        var dir = (target - ShootMarker2D.GlobalPosition).Normalized();
        // This is the unit direction turned 90 degrees, so shooting along (1,0) gives (0,-1). The
        // target moves along it by a random amount within ±RecoilForce (±1.5 by default). That
        // offset is in world units, so near targets get wider angular spread.
        var right = new Vector2(dir.Y, -dir.X);
        target += right * (float)GD.RandRange(-RecoilForce, RecoilForce);
        AnimatedSprite.LookAt(target);

        WeaponUtil.GunRecoil(AnimatedSprite, 5, 0.02f);

        GlobalBulletNode.CreateBullet(GunBullet.Path, this, ShootMarker2D.GlobalPosition, target, MaxBounces);
        base.Attack(target);
    }

    public override int UpdateDamage(float damage)
    {
        if (IsStar())
        {
            // In star mode an increase of 3 adds 6 and returns 6. The returned value is truncated,
            // so 1.25 adds 2.5 but returns 2.
            Damage += damage * 2;
            return (int)(damage * 2);
        }
        else
        {
            return base.UpdateDamage(damage);
        }
    }

    protected override void Reload()
    {
        base.Reload();
        // Rotation is cleared before the reload animation, just as for the M1911.
        AnimatedSprite.Rotation = 0;
        AnimatedSprite.Play("reload");
    }
}
