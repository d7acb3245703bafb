/*
 * Fire effect that deals fire damage, set by InitSkyFire, to each enemy area entering its Area2D.
 * It arms that area only at animation frame 8 and frees itself when the animation ends.
 */
using Godot;
using Godot.NativeInterop;

namespace Empty.preform.player_skill.skills.skill_sky_fire;

public partial class SkyFire : Node2D
{
    [Export]
    private Area2D _area2D;
    [Export]
    private AnimatedSprite2D _animated;

    private int _damage;

    public void InitSkyFire(int damage)
    {
        _damage = damage;
    }

    private void _frame_changed()
    {
        if (_animated.Frame == 8)
        {
            // Deferred so the area setting changes outside the current callback.
            _area2D.SetDeferred("monitoring", true);
        }
    }

    private void _animation_finished()
    {
        QueueFree();
    }

    private void _on_area_entered(Area2D area)
    {
        if (area is Empty.preform.enemy.BaseEnemy enemy)
        {
            enemy.Hit((_damage, Empty.preform.hit_text.DamageType.Fire));
        }
    }
}
