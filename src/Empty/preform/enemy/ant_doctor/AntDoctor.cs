/*
 * Gives an enemy a periodic healing pulse: on each skill timeout it stops walking, grows and
 * shrinks a green circle while its Area2D monitors, and applies a heal-over-time debuff to each
 * wounded BaseEnemy whose area enters it.
 */
using Empty.preform.deBuff;
using Godot;

namespace Empty.preform.enemy.ant_doctor;

public partial class AntDoctor : BaseEnemy
{
    protected override float Health { get; set; } = GD.RandRange(40, 50);
    [Export] private Area2D _health;
    [Export] private AnimatedSprite2D _sprite;
    /// <summary>
    /// Current circle radius, set by the tween and read by _Draw.
    /// </summary>
    private float _range;
    public static readonly string Path = "res://preform/enemy/ant_doctor/AntDoctor.tscn";

    private void _on_skill_timeout()
    {
        if (!Alive)
        {
            return;
        }
        _sprite.Play("health");
        Walk = false;
        // Deferred so monitoring changes outside the current physics step; it stays on for the
        // whole 1.5 s tween (0.5 s grow, 0.5 s hold, 0.5 s shrink).
        _health.SetDeferred(Area2D.PropertyName.Monitoring, true);
        var tween = CreateTween().SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Bounce);
        tween.TweenMethod(Callable.From<float>((t) =>
        {
            _range = t;
            QueueRedraw();
        }), 0, 70, 0.5);
        tween.TweenInterval(0.5);
        tween.TweenMethod(Callable.From<float>((t) =>
        {
            _range = t;
            QueueRedraw();
        }), 70, 0, 0.5);
        tween.TweenCallback(Callable.From(() =>
        {
            _health.SetDeferred(Area2D.PropertyName.Monitoring, false);
        }));
    }

    public override void _Draw()
    {
        base._Draw();
        DrawCircle(Vector2.Zero, _range, new Color(0, 1, 0, 0.05f));
    }

    private void _on_health_area_entered(Area2D area)
    {
        if (area is BaseEnemy enemy)
        {
            var health = enemy.MaxHealth - enemy.GetHealth();
            if (health <= 0)
            {
                return;
            }
            // Heal scales with missing health: 50 missing gives ceil(50 × 0.3 / 15) = 1, 100
            // missing gives 2; the amount is passed negated to DamageDeBuff.
            var attack = Mathf.CeilToInt(health * 0.3f / 15);
            DamageDeBuff heal = new();
            heal.InitBuff($"ant_doctor_health{GetRid()}", 1.5f, -attack, 0.1f);
            enemy.AddDeBuff(heal);
        }
    }
}
