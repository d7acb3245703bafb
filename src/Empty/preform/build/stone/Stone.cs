/*
 * Stone building with a random sprite frame from 0 to 31. It blinks when it spawns and shakes when
 * hit.
 */
using Empty.script;
using Godot;

namespace Empty.preform.build.stone;

public partial class Stone : BaseBuild
{
    [Export] private Sprite2D _sprite;
    protected override int MaxHealth { get; set; } = 100;

    public override void _Ready()
    {
        base._Ready();
        _sprite.Frame = GD.RandRange(0, 31);
        // Two loops of a 0.2s fade out and a 0.2s fade in give about 0.8s of blinking.
        Tween tween = _sprite.CreateTween().SetLoops(2);
        tween.TweenProperty(_sprite, "modulate", new Color(1, 1, 1, 0), 0.2f);
        tween.TweenProperty(_sprite, "modulate", new Color(1, 1, 1, 1), 0.2f);
        tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
    }


    public override void Hit(int damage)
    {
        base.Hit(damage);
        // Shakes after base.Hit has already applied the damage.
        ShaderUtil.RandomShake(_sprite, 0.1f, 0.1f);
    }
}
