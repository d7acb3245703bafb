/*
 * A gun weapon that fires one bouncing bullet per attack toward the target, shifted sideways by a
 * random recoil offset. Activating its star doubles the magazine. Reloading resets the sprite's
 * rotation and plays a reload animation. The weapon unlocks after 300 Mac11 kills, or when the
 * base unlock rule passes.
 */
namespace Empty.preform.weapon.vector;

using bullet.gun_bullet;
using global_node.game_data;
using global_node.weapon_node;
using Godot;
using util;

/// <summary>
/// 导向冲锋枪
/// </summary>
public partial class WeaponVector : BaseWeapon
{
    // 场景路径
    public static readonly string Path = "res://preform/weapon/vector/WeaponVector.tscn";

    // 武器名称
    public override WeaponNames WeaponName { get; set; } = WeaponNames.Vector;

    // 攻击范围上限
    public override float AttackRangeLimit { get; set; } = 120f;

    // 攻击速度上限
    public override int AttackSpeedLimit { get; set; } = 60;

    // 弹射次数上限
    public override int BounceLimit { get; set; } = 3;

    // 星级描述
    public override string StarDescribe { get; set; } = "弹夹容量提升一倍";

    // 弹夹容量
    public override int BulletCapacity { get; set; } = 30;

    // 攻击速度
    public override int AttackSpeed { get; set; } = 40;

    // 伤害
    public override float Damage { get; set; } = 9f;

    // 攻击范围
    public override float AttackRange { get; set; } = 90f;

    // 后座力
    protected override float RecoilForce { get; set; } = 2f;

    // 武器解锁条件描述
    public override string UnlockCondition { get; set; } = "使用M11冲锋枪杀死300敌人";

    // 指向目标发射
    protected override void Attack(Vector2 target)
    {
        // 计算垂直方向,用于添加后座力
        var directionToTarget = (target - ShootMarker2D.GlobalPosition).Normalized();
        // Turning the aim direction by 90 degrees gives the sideways axis; for example, aiming
        // along (1, 0) gives (0, -1).
        var perpendicular = new Vector2(directionToTarget.Y, -directionToTarget.X);
        // 后座力范围
        target += perpendicular * (float)GD.RandRange(-RecoilForce, RecoilForce);
        // The sprite faces the shifted point, so the visible aim matches the bullet's path.
        AnimatedSprite.LookAt(target);
        WeaponUtil.GunRecoil(AnimatedSprite, 5, 0.02f);
        // The bullet starts at the muzzle marker and heads for the shifted target. Its bounce
        // count comes from MaxBounces, not from BounceLimit.
        GlobalBulletNode.CreateBullet(GunBullet.Path, this, ShootMarker2D.GlobalPosition, target, MaxBounces);
        // The base attack runs after the bullet exists and receives the shifted target, not the
        // original one.
        base.Attack(target);
    }

    // 星级效果--激活
    public override void ActivateStar()
    {
        // Base activation runs first. Capacity then doubles from its current value, so 30 becomes
        // 60.
        base.ActivateStar();
        // 弹药上限增加1倍
        BulletCapacity *= 2;
    }

    // 重写装弹逻辑
    protected override void Reload()
    {
        // Rotation is zeroed after the base reload, so the reload animation plays at zero rotation
        // instead of the last aim angle.
        base.Reload();
        // 重置旋转
        AnimatedSprite.Rotation = 0;
        // 播放动画
        AnimatedSprite.Play("reload");
    }

    // 解锁条件
    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // If the Mac11 count is 300 or more, the short-circuit skips the base check entirely.
        return StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Mac11) >= 300 || base.UnlockWeapon(gameData, vector);
    }
}
