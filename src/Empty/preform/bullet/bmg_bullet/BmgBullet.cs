/*
 * Defines a fast, short-lived bullet. While the weapon is star, it handles overlaps itself so an
 * enemy is damaged and debuffed with a sound. Otherwise the base class handles the overlap.
 */
using Empty.preform.audio_play;
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.bullet.bmg_bullet;

public partial class BmgBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/bmg_bullet/BmgBullet.tscn";

    protected override float AliveTime { set; get; } = 3;
    protected override float Speed { set; get; } = 500;
    protected override string HitAudio { set; get; } = "res://assets/audio/bullet/attackhit4.wav";
    
    protected override void OnAreaEntered(Area2D area)
    {
        // In star mode this override never calls BulletDeath, so the bullet keeps flying through
        // enemies, and non-enemy areas are ignored.
        if (Weapon.IsStar())
        {
            if (area is BaseEnemy enemy)
            {
                AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
                
                enemy.Hit(Weapon.GetDamage());
                Weapon.ApplyDeBuff(enemy);
                return;
            }
        }
        else
        {
            base.OnAreaEntered(area);
        }
    }
    
    protected override string GetResPath()
    {
        return Path;
    }
}
