/*
 * Shark enemy behind a regenerating shield. A shield is added in _Ready, and while that shield
 * node is still valid every hit goes to it instead of the shark's health.
 */
using Godot;
using Empty.preform.effect.shield;
using Empty.preform.hit_text;

namespace Empty.preform.enemy.shark;

public partial class Shark : BaseEnemy
{
    public static readonly string Path = "res://preform/enemy/shark/Shark.tscn";
    protected override float Health { get; set; } = GD.RandRange(50, 60);
    private Shield _shield;
    private PackedScene _shieldScene = GD.Load<PackedScene>("res://preform/effect/shield/Shield.tscn");
    [Export]
    private AudioStreamPlayer2D _blockSound;
    
    public override void _Ready()
    {
        base._Ready();
        CreateShield();
    }

    public override bool Hit((float value , DamageType damageType) value)
    {
        // IsInstanceValid covers a shield node that has been freed while the field still refers to
        // it.
        if (_shield is not null && GodotObject.IsInstanceValid(_shield))
        {
            if (_shield.Hit(value.value))
            {
                // When the shield's Hit returns true, CreateShield runs after 5 seconds. Until
                // then, a freed shield lets hits reach base.Hit.
                GetTree().CreateTimer(5).Connect("timeout", Callable.From(CreateShield));
            }
            return false;
        }

        return base.Hit(value);
    }

    private void CreateShield()
    {
        _shield = _shieldScene.Instantiate<Shield>();
        // Shield strength grows with the level, for example level 3 gives 24.
        _shield.InitShield(GameData.GetGameLevel() * 8);
        AddChild(_shield);
    }
}
