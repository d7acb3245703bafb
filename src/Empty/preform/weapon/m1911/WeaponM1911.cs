/*
 * Sets up the M1911 pistol on top of BaseWeapon: the stat overrides seed the base weapon, and each
 * attack aims, kicks back and spawns a gun bullet at the shoot marker. It unlocks through recorded
 * bow kills.
 */
using Empty.preform.bullet.gun_bullet;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.m1911;

public partial class WeaponM1911 : BaseWeapon
{
    public static string Path = "res://preform/weapon/m1911/WeaponM1911.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.M1911;
    public override float AttackRangeLimit { get; set; } = 115;
    public override int AttackSpeedLimit { get; set; } = 50;
    public override int BounceLimit { get; set; } = 3;
    public override string StarDescribe { get; set; } = "无限弹夹";
    public override int BulletCapacity { get; set; } = 7;
    public override int AttackSpeed { get; set; } = 25;
    public override float Damage { get; set; } = 10;
    public override float AttackRange { get; set; } = 85;
    public override string UnlockCondition { get; set; } = "使用弓箭击杀100个敌人";

    protected override void Attack(Vector2 target)
    {
        AnimatedSprite.LookAt(target);
        WeaponUtil.GunRecoil(AnimatedSprite, 5, 0.05f);
        GlobalBulletNode.CreateBullet(GunBullet.Path, this, ShootMarker2D.GlobalPosition, target, MaxBounces);
        // The base attack runs last, after the bullet has already been spawned toward the same
        // target.
        base.Attack(target);
    }

    public override void ActivateStar()
    {
        base.ActivateStar();
        // In star mode the counter is hidden, capacity becomes 0 and any speed above 50 is
        // clamped; for example, 60 becomes 50 and 25 stays.
        BulletCountLabel.Hide();
        BulletCapacity = 0;
        AttackSpeedLimit = 50;
        if (AttackSpeed > 50)
        {
            AttackSpeed = 50;
        }
    }

    protected override void Reload()
    {
        base.Reload();
        // Rotation is reset to 0 so the reload animation plays level, whatever angle the last shot
        // left.
        AnimatedSprite.Rotation = 0;
        AnimatedSprite.Play("reload");
    }

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // 检查解锁条件
        if (StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Bow) >= 100)
        {
            return true;
        }

        return base.UnlockWeapon(gameData, vector);
    }
}
