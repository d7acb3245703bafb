/*
 * Dagger projectile that keeps base bullet behavior and supplies only its scene path and hit
 * sound.
 */
using Godot;

namespace Empty.preform.bullet.DaggerBullet;

public partial class DaggerBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/DaggerBullet/DaggerBullet.tscn";

    protected override string GetResPath()
    {
        return Path;
    }

    protected override string HitAudio  { get; set; } = "res://assets/audio/bullet/attackhit2.wav";
}
