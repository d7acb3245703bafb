/*
 * Runs a weapon that owns one reusable boomerang bullet. The bullet is built once in _Ready and
 * thrown again on each attack. Its ComeBack signal re-enables attacking, so only one throw can be
 * in flight at a time.
 */
using Empty.preform.bullet.boomerang;
using Empty.preform.global_node.weapon_node;
using Godot;

namespace Empty.preform.weapon.boomerang;

public partial class Boomerang : BaseWeapon
{
    public static string Path = "res://preform/weapon/boomerang/Boomerang.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.Boomerang;


    public override float AttackRangeLimit { get; set; } = 150;
    public override int AttackSpeedLimit { get; set; } = 50;
    public override int BounceLimit { get; set; } = 3;
    public override string Describe { get; set; } = "灵活的回旋镖";
    public override string StarDescribe { get; set; } = "能够穿透敌人 对敌人造成二次伤害";

    public override float AttackRange { get; set; } = 100;
    public override int AttackSpeed { get; set; } = 30;

    public override float Damage { get; set; } = 6;


    /// <summary>
    /// Cleared when a throw starts and set again only by the bullet's ComeBack signal; while it is
    /// false, Attack returns at once.
    /// </summary>
    private bool _canAttack = true;

    private PackedScene _bulletScene =
        GD.Load<PackedScene>("res://preform/bullet/boomerang/BoomerangBullet.tscn");

    private BoomerangBullet _bullet;

    public override void _Ready()
    {
        base._Ready();
        _bullet =
            _bulletScene.Instantiate<BoomerangBullet>();
        // The same bullet instance is reused for every throw, so this handler is the only place
        // where the weapon becomes ready again.
        _bullet.Connect(BoomerangBullet.SignalName.ComeBack, Callable.From(() => { _canAttack = true; }));
        AddChild(_bullet);
    }


    protected override void Attack(Vector2 target)
    {
        if (!_canAttack)
            return;
        _canAttack = false;
        var tween = CreateTween();
        // The two tweens run one after the other: a 15-degree kick over 0.1 s, then back to 0 over
        // 0.1 s.
        tween.TweenProperty(Sprite, "rotation_degrees", 15, 0.1f).From(0);
        tween.TweenProperty(Sprite, "rotation_degrees", 0, 0.1f).From(15);
        _bullet.InitBullet(this, ShootMarker2D.GlobalPosition, target, MaxBounces);
    }

    public override void ActivateStar()
    {
        base.ActivateStar();
        // The star sets both the limit and the current bounce count to zero, and that zero is what
        // the next InitBullet call passes on.
        BounceLimit = 0;
        MaxBounces = 0;
    }
}
