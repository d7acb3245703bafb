/*
 * Defines the slingshot, which targets flying enemies first and fires bouncing slingshot bullets.
 * With its star active, each attack adds a second bullet aimed at a random enemy. Both shots are
 * spawned from tween callbacks rather than immediately.
 */
using System.Linq;
using Empty.preform.bullet.slingshot_bullet;
using Empty.preform.enemy;
using Empty.preform.global_node.weapon_node;
using Godot;

namespace Empty.preform.weapon.slingshot;

public partial class Slingshot : BaseWeapon
{
    public static readonly string Path = "res://preform/weapon/slingshot/Slingshot.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.Slingshot;

    public override float AttackRangeLimit { get; set; } = 100;

    public override int AttackSpeedLimit { get; set; } = 15;

    public override string Describe { get; set; } = "一把普通的弹弓,对飞行单位造成高额伤害";

    public override string StarDescribe { get; set; } = "一石二鸟,一次攻击打出两颗子弹";

    public override float AttackRange { get; set; } = 80;


    public override float Damage { get; set; } = 3;

    public override int AttackSpeed { get; set; } = 5;

    public override int BounceLimit { get; set; } = 3;


    /// <summary>
    /// Returns the first Flying enemy in the order the range node lists them, and falls back to the
    /// base class's choice when no flying enemy is in range.
    /// </summary>
    protected override BaseEnemy? GetTargetEnemy()
    {
        var enemies = AttackRangeNode.GetAllEnemies().ToList();
        foreach (var e in enemies)
        {
            if (e.EnemyType == EnemyTypes.Flying)
            {
                return e;
            }
        }

        return base.GetTargetEnemy();
    }

    protected override void Attack(Vector2 target)
    {
        base.Attack(target);

        var tween = CreateTween().SetLoops(2);
        tween.TweenProperty(Sprite, "rotation_degrees", 10, 0.1f)
            .From(-10);

        // The main bullet spawns only when the two-loop wobble finishes, about 0.2 s after the
        // attack starts.
        tween.Finished += delegate
        {
            GlobalBulletNode.CreateBullet(SlingshotBullet.Path, this, ShootMarker2D
                .GlobalPosition, target, MaxBounces);
        };

        if (IsStar())
        {
            // The extra shot keeps the original target when GetRandomEnemy returns null, and the
            // position is read now, so the shot does not follow later movement.
            var nextTarget = target;
            var randomEnemy = GetRandomEnemy();
            if (randomEnemy is not null)
            {
                nextTarget = randomEnemy.GlobalPosition;
            }

            var tween2 = CreateTween();

            // This tween finishes after 0.1 s, so the extra bullet leaves before the main one.
            tween2.TweenInterval(0.1);
            tween2.Finished += delegate
            {
                GlobalBulletNode.CreateBullet(SlingshotBullet.Path, this, ShootMarker2D
                    .GlobalPosition, nextTarget, MaxBounces);
            };
        }
    }
}
