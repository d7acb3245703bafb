/*
 * Defines the shock staff weapon. Each attack wobbles the sprite and spawns a shock wave bullet
 * from the shoot marker toward the target. Activating its star adds a stun debuff, and the weapon
 * unlocks once the plain staff has 100 kills.
 */
using Empty.preform.bullet.shock_wave;
using Empty.preform.deBuff;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.shock_staff;

public partial class ShockStaff : BaseWeapon
{
    public static string Path = "res://preform/weapon/shock_staff/ShockStaff.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.ShockStaff;

    public override string Describe { get; set; } = "发射冲击波攻击路径上的敌人";

    public override string StarDescribe { get; set; } = "攻击能晕眩敌人";

    public override int BounceLimit { get; set; }

    public override float Damage { get; set; } = 8;

    public override int AttackSpeed { get; set; } = 5;

    public override int AttackSpeedLimit { get; set; } = 15;

    public override float AttackRange { get; set; } = 80;

    public override float AttackRangeLimit { get; set; } = 120;

    public override string UnlockCondition { get; set; } = "使用普通法杖击杀100个敌人";


    protected override void Attack(Vector2 target)
    {
        base.Attack(target);

        // SetLoops(2) plays the swing from -10 to 10 degrees twice, about 0.2 s in all, but the
        // bullet below is created at once rather than after the tween.
        var tween = CreateTween().SetLoops(2);
        tween.TweenProperty(AnimatedSprite, "rotation_degrees", 10, 0.1f)
            .From(-10);

        GlobalBulletNode.CreateBullet(ShockWaveBullet.Path, this, ShootMarker2D
            .GlobalPosition, target, MaxBounces);
    }

    public override void ActivateStar()
    {
        base.ActivateStar();

        AddDeDeBuff(new DeBuffVo(DeBuffName.Stun, Uid, 0.5f, 0, 0));
    }

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // Unlocking depends only on the kills recorded for WeaponNames.Staff, which must reach at
        // least 100.
        return StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Staff) >= 100;
    }
}
