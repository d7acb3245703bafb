/*
 * Gun projectile that keeps base bullet behavior, overriding its scene path, hit audio and a speed
 * of 400.
 */
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.bullet.gun_bullet;

public partial class GunBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/gun_bullet/GunBullet.tscn";

    protected override float Speed { get; set; } = 400;
    /// <summary>
    /// Declared without an initializer, so it holds null.
    /// </summary>
    protected override string HitAudio { get; set; }

    protected override string GetResPath()
    {
        return Path;
    }
}
