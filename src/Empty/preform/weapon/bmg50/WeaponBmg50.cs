/*
 * Configures a single-shot, high-damage weapon that fires BmgBullet. Reload plays a delayed
 * recovery before it calls the base reload. The star upgrade strips bounces and the AttackRange
 * child nodes, and targeting then switches to the first enemy in the global list instead of the
 * base selection.
 */
using Godot;
using Empty.preform.bullet.bmg_bullet;
using Empty.preform.enemy;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.attack_range;

namespace Empty.preform.weapon.bmg50;

public partial class WeaponBmg50 : BaseWeapon
{
    public static string Path = "res://preform/weapon/bmg50/WeaponBmg50.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.Bmg50;


    public override float AttackRangeLimit { get; set; } = 300;

    public override int BounceLimit { get; set; } = 3;
    public override int AttackSpeedLimit { get; set; } = 10;
    public override string StarDescribe { get; set; } = "子弹具有穿透敌人的能力,失去反弹效果";
    public override int BulletCapacity { get; set; } = 1;

    public override float Damage { get; set; } = 100;

    public override float AttackRange { get; set; } = 200;
    public override int AttackSpeed { get; set; } = 10;


    protected override void Attack(Vector2 target)
    {
        AnimatedSprite.LookAt(target);

        WeaponUtil.GunRecoil(AnimatedSprite, 10.0f, 0.5f);
        
        GlobalBulletNode.CreateBullet(BmgBullet.Path, this, ShootMarker2D.GlobalPosition, target,MaxBounces);

        // Unlike BigGoob, the base attack runs only after the bullet is spawned.
        base.Attack(target);
    }

    protected override void Reload()
    {
        // The base reload starts about 2 s after this call: a 1.5 s pause, then 0.5 s to rotate
        // the sprite back to 0.
        Tween tween = CreateTween();
        tween.TweenInterval(1.5f);
        tween.TweenProperty(AnimatedSprite, "rotation", 0, 0.5f);
        tween.TweenCallback(Callable.From(() =>
        {
            base.Reload();

            AnimatedSprite.Play("reload");
        }));
    }

    public override void ActivateStar()
    {
        base.ActivateStar();
        // BounceLimit and MaxBounces are both zeroed, so bullets created later get no bounces.
        BounceLimit = 0;
        MaxBounces = 0;
        AttackRangeLimit = 0;
        // Every AttackRange child is freed, so the range area no longer exists.
        foreach (var node in GetChildren())
        {
            if (node is global::Empty.preform.weapon.attack_range.AttackRange)
            {
                node.QueueFree();
            }
        }
    }

    protected override BaseEnemy GetTargetEnemy()
    {
        if (IsStar()) {
            var enemies= GlobalEnemyNode.GetAllEnemies();
            if (enemies.Count > 0)
            {
                // Star targeting takes list order over distance and returns null when there are no
                // enemies.
                return enemies[0];
            }
            return null;
        }
        else
        {
            return base.GetTargetEnemy();
        }
    }
}
