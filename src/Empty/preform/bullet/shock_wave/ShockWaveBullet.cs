/*
 * A bullet that starts its attached sound before the base setup runs. On entering an enemy's area,
 * it plays the hit sound through GlobalBulletNode and passes the enemy to BulletHit. It sets
 * lifetime 2 and speed 300, plus its scene path and hit sound.
 */
using Empty.preform.bullet;
using Empty.preform.enemy;
using Empty.preform.hit_text;
using Godot;
using Empty.preform.audio_play;
using Empty.preform.weapon;

namespace Empty.preform.bullet.shock_wave;

public partial class ShockWaveBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/shock_wave/ShockWaveBullet.tscn";
    
    [Export] private AudioStreamPlayer2D _audio;

    protected override float AliveTime { get; set; } = 2;
    protected override float Speed { get; set; } = 300f;

    protected override string GetResPath() => Path;

    protected override string HitAudio { get; set; } = "res://assets/audio/bullet/staff_hit.wav";

    protected override void OnAreaEntered(Area2D area)
    {
        // Areas that are not a BaseEnemy cause no sound and no hit.
        if (area is BaseEnemy enemy)
        {
            AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
            BulletHit(enemy);
        }
    }

    public override void InitBullet(BaseWeapon weapon, Vector2 position, Vector2 target, int maxBounces = 0)
    {
        _audio.Play();
        base.InitBullet(weapon, position, target, maxBounces);
    }
}
