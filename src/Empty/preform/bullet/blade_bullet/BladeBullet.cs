/*
 * Defines a bullet that only gives BaseBullet its scene path and overrides the hit sound property
 * with no value.
 */
using Godot;

namespace Empty.preform.bullet.blade_bullet;

public partial class BladeBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/blade_bullet/BladeBullet.tscn";
    
    protected override string HitAudio { get; set; }

    protected override string GetResPath()
    {
        return Path;
    }
}
