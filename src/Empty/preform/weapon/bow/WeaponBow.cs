/*
 * Fires arrows through GlobalBulletNode toward the target. When the weapon is starred, each attack
 * has a 30% chance to swap the single arrow for a timed fan of ten. Unlocking depends on slingshot
 * kills recorded in game data.
 */
using Empty.preform.bullet.Arrow;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.util;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.bow;

public partial class WeaponBow : BaseWeapon
{
    public static readonly string Path = "res://preform/weapon/bow/WeaponBow.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.Bow;

    public override float AttackRangeLimit { get; set; } = 130;
    public override int AttackSpeedLimit { get; set; } = 30;
    public override int BounceLimit { get; set; } = 3;

    public override int AttackSpeed { get; set; } = 10;
    public override float Damage { get; set; } = 5;
    public override float AttackRange { get; set; } = 85;
    public override string StarDescribe { get; set; } = "30%概率触发扫射";
    public override string UnlockCondition { get; set; } = "使用弹弓击杀8个敌人";


    protected override void Attack(Vector2 target)
    {
        base.Attack(target);
        AnimatedSprite.LookAt(target);
        AnimatedSprite.Play("reload");
        var isStar = false;
        if (IsStar() && MathUtil.GetProbability(30))
        {
            isStar = true;
            // Unit direction toward the target. Each fan arrow aims at this vector, rotated, plus
            // the shoot position, a point one unit away, so only the direction matters.
            var dic = (target - ShootMarker2D.GlobalPosition).Normalized();
            var tween = CreateTween();
            // i runs from -5 to 4, giving angles from -25° to +20° in 5° steps; with 0.05 s before
            // each, the fan takes 0.5 s.
            for (var i = -5; i < 5; i++)
            {
                // The copy gives each callback its own angle, because a C# for-loop variable is
                // shared by all closures.
                var t = i;
                tween.TweenInterval(0.05);
                tween.TweenCallback(Callable.From(() =>
                {
                    var rad = Mathf.DegToRad(t * 5);
                    var target1 = dic.Rotated(rad);
                    GlobalBulletNode.CreateBullet(ArrowBullet.Path, this, ShootMarker2D.GlobalPosition,
                        target1 + ShootMarker2D.GlobalPosition, MaxBounces);
                }));
            }
        }

        if (!isStar)
        {
            GlobalBulletNode.CreateBullet(ArrowBullet.Path, this, ShootMarker2D.GlobalPosition,
                target, MaxBounces);
        }
    }

    /// <summary>
    /// True once the slingshot's kill count reaches 8.
    /// </summary>
    public override bool UnlockWeapon(GlobalGameData gameData, bool vector) =>
        StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Slingshot)>= 8;
}
