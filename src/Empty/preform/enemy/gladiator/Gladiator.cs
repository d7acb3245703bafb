/*
 * Gladiator enemy that sometimes blocks by reflecting bullets. A hit either starts the "skill"
 * animation and turns on the blocker area, or falls through to normal damage; the blocker area is
 * turned off again once that animation finishes.
 */
using Godot;
using Empty.preform.hit_text;
using Empty.preform.bullet;
using Empty.preform.util;

namespace Empty.preform.enemy.gladiator;

public partial class Gladiator : BaseEnemy
{
    public static readonly string Path = "res://preform/enemy/gladiator/Gladiator.tscn";
    protected override float Health { get; set; } = GD.RandRange(90, 150);
    [Export] private Area2D _blockerArea;

    public override bool Hit((float value , DamageType damageType) value)
    {
        // When this check passes, the hit is refused with false and no damage is taken.
        if (MathUtil.GetProbability(35f))
        {
            // Deferred, so the monitoring change is applied outside the current physics callback.
            _blockerArea.SetDeferred("monitoring",true);
            Sprite.Play("skill");
            return false;
        }
        return base.Hit(value);
    }

    protected override void OnAnimationFinished()
    {
        if (Sprite.Animation == "skill")
        {
            _blockerArea.SetDeferred("monitoring",false);
        }
        base.OnAnimationFinished();
    }

    /// <summary>
    /// Reverses a bullet's direction while the blocker area is monitoring, so it flies back the way
    /// it came.
    /// </summary>
    private void _on_block_area_entered(Area2D area)
    {
        if (area is BaseBullet bullet)
        {
            bullet.SetDirection(-bullet.GetDirection());
        }
    }
}
