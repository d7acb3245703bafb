/*
 * Arrow bullet using the base hit behaviour, with its own speed of 200 and hit sound.
 */
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.bullet.Arrow;

public partial class ArrowBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/Arrow/ArrowBullet.tscn";

    protected override float Speed { get; set; } = 200;
    protected override string HitAudio { get; set; } = "res://assets/audio/bullet/attack_hit.wav";

    protected override void BulletHit(BaseEnemy enemy)
    {
        base.BulletHit(enemy);
    }

    /// <summary>
    /// Hands the base class this bullet's scene path.
    /// </summary>
    protected override string GetResPath()
    {
        return Path;
    }
}
