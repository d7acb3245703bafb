/*
 * Enemy that sometimes blocks incoming hits: a blocked hit plays a block sound and animation,
 * halts walking and never reaches the base damage handling.
 */
using Empty.preform.audio_play;
using Empty.preform.hit_text;
using Empty.preform.util;
using Godot;

namespace Empty.preform.enemy.bone_crusher;

public partial class BoneCrusher : BaseEnemy
{
    protected override float Health { get; set; } = GD.RandRange(40, 50);
    public static readonly string Path = "res://preform/enemy/bone_crusher/BoneCrusher.tscn";
    public override bool Hit((float value, DamageType damageType) value)
    {
        if (!Alive)
        {
            return false;
        }

        if (MathUtil.GetProbability(30))
        {
            AudioPlayNode.PlayAudio(GlobalEnemyNode, "res://assets/audio/attack/block.wav");
            Sprite.Play("block");
            Walk = false;
            // Returning false without calling base.Hit means the blocked hit deals no damage.
            return false;
        }

        return base.Hit(value);
    }
}
