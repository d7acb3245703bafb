/*
 * Defines a revolver weapon by overriding the base weapon's stats and its attack and reload steps.
 * Each shot turns the sprite toward the target, applies recoil, and spawns a revolver bullet at
 * the shoot marker with the weapon's bounce count before running the base attack. Reloading plays
 * a short slide animation once for each missing round, raising the on-screen ammo count at each
 * step, then hands off to ReloadFinished.
 */
using Empty.preform.bullet.revolver_bullet;
using Empty.preform.global_node.weapon_node;
using Godot;

namespace Empty.preform.weapon.revolver;

public partial class WeaponRevolver : BaseWeapon
{
    public override WeaponNames WeaponName { get; set; } = global_node.weapon_node.WeaponNames.Revolver;
    public override float AttackRangeLimit { get; set; } = 120;
    public override int AttackSpeedLimit { get; set; } = 30;
    public override int BounceLimit { get; set; } = 3;
    public override string StarDescribe { get; set; } = "子弹具有击退效果";
    public override int BulletCapacity { get; set; } = 6;
    public override float Damage { get; set; } = 10;
    public override int AttackSpeed { get; set; } = 20;
    public override float AttackRange { get; set; } = 85;


    private PackedScene _bulletScene = GD.Load<PackedScene>("res://preform/bullet/gun_bullet/GunBullet.tscn");

    public static string Path = "res://preform/weapon/revolver/WeaponRevolver.tscn";


    protected override void Attack(Vector2 target)
    {
        Sprite.LookAt(target);
        WeaponUtil.GunRecoil(Sprite, 5, 0.1f);
        GlobalBulletNode.CreateBullet(
            RevolverBullet.Path,
            this,
            ShootMarker2D.GlobalPosition, target, MaxBounces
        );
        base.Attack(target);
    }


    protected override void Reload()
    {
        // IsReloading is set before the tween is built, so a second call during a reload returns
        // here instead of starting another animation.
        if (IsReloading) return;
        IsReloading = true;
        Sprite.Rotation = 0;
        var originalPosition = Size / 2;
        // Starts the label counter at the rounds still loaded, so each loop shows the count after
        // one more round goes in.
        var index = BulletCount;
        // Loops once per missing round: with a capacity of 6 and 2 left, it runs 4 times and the
        // label reads 3, 4, 5, 6.
        var tween = CreateTween().SetLoops(BulletCapacity - BulletCount);
        tween.TweenInterval(0.1f);
        tween.TweenProperty(Sprite, "position", originalPosition + new Vector2(6, 0), 0.2f).From(originalPosition);
        tween.TweenProperty(Sprite, "position", originalPosition, 0.2f);

        tween.TweenCallback(Callable.From(() =>
        {
            AudioReload?.Play();
            BulletCountLabel.Text = (++index).ToString();
        }));
        tween.TweenInterval(0.2f);
        // Finished fires after the last loop, so ReloadFinished runs once per reload.
        tween.Finished += ReloadFinished;
    }
}
