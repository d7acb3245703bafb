/*
 * Places a blood splash at a global position and plays the animation named after its BloodType.
 */
using Godot;

namespace Empty.preform.blood;

public partial class Blood : AnimatedSprite2D
{
    public void InitBlood(Vector2 position, BloodType bloodType = BloodType.Small)
    {
        GlobalPosition = position;
        Play(bloodType.ToString());
    }

    public override void _Ready()
    {
        base._Ready();

        // After a two-second wait, alpha fades to zero over one second, then the node frees
        // itself.
        var tween = CreateTween();
        tween.TweenInterval(2.0);
        tween.TweenProperty(this, "modulate", new Color(1, 1, 1, 0), 1.0);
        tween.TweenCallback(Callable.From(QueueFree));
    }
}
