/*
 * Defines a dagger weapon. Each attack wobbles the sprite and then launches a dagger bullet.
 * Activating its star adds a circling dagger child that follows the weapon's shown damage, and
 * later damage updates are passed on to that child.
 */
using Empty.preform.bullet.DaggerBullet;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.dagger.star;
using Godot;
using Godot.Bridge;

namespace Empty.preform.weapon.dagger;

public partial class WeaponDagger : BaseWeapon
{
    public static string Path = "res://preform/weapon/dagger/WeaponDagger.tscn"; 
    public override WeaponNames WeaponName { get; set; }
    public override float AttackRangeLimit { get; set; } = 105;

    public override int AttackSpeedLimit { get; set; } = 15;

    public override int BounceLimit { get; set; } = 3;

    public override string StarDescribe { get; set; } = "生成两把旋转的匕首攻击周围的敌人";
    
    
    public override int AttackSpeed { get; set; } = 3;

    public override float Damage { get; set; } = 9;

    public override float AttackRange { get; set; } = 80;
    public override int MaxBounces { get; set; }
    
    private PackedScene _starScene = GD.Load<PackedScene>("res://preform/weapon/dagger/star/DaggerStar.tscn");
    
    private DaggerStar _star;

    protected override void Attack(Vector2 target)
    {
        base.Attack(target);
        // The tween runs twice, -10 to 10 degrees over 0.1 s each time. Finished fires only after
        // both loops, so the bullet leaves about 0.2 s after base.Attack.
        var tween = CreateTween().SetLoops(2);
        tween.TweenProperty(Sprite,"rotation_degrees",10,0.1f).From(-10);
        tween.Finished += () =>
        {
            // The target is the one captured from the attack call. The start point is read from
            // the marker when the tween ends, not when the attack began.
            GlobalBulletNode.CreateBullet(DaggerBullet.Path,this,ShootMarker2D.GlobalPosition,target,MaxBounces);
        };
    }
    public override int UpdateDamage(float damage)
    {
        // Before the star is activated there is no circling dagger to update. It takes the damage
        // after the update.
        var result = base.UpdateDamage(damage);
        _star?.SetDamage(ShowDamage());
        return result;
    }

    public override void ActivateStar()
    {
        base.ActivateStar();
        _star = _starScene.Instantiate<DaggerStar>();
        // Damage is set before AddChild, so the star already holds a value when it enters the
        // tree.
        _star.SetDamage(ShowDamage());
        // Half of Size puts the star at the middle of the weapon's rectangle.
        _star.Position = Size / 2;
        AddChild(_star);
    }
}
