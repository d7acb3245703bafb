/*
 * Enemy that stops to attack a GreatWall it touches and, like BoneCrusher, may block hits before
 * they reach the base damage handling.
 */
using Empty.preform.audio_play;
using Empty.preform.build.great_wall;
using Empty.preform.hit_text;
using Empty.preform.util;
using Godot;

namespace Empty.preform.enemy.fat_bat;

public partial class FatBat : BaseEnemy
{
    protected override float Health { get; set; } = GD.RandRange(30, 40);
    public static readonly string Path = "res://preform/enemy/fat_bat/FatBat.tscn";
    public override EnemyTypes EnemyType { get; set; }

    /// <summary>
    /// Replaces the base handler without calling it, so only a GreatWall area makes this enemy stop
    /// and take it as its target.
    /// </summary>
    protected override void OnAreaEntered(Area2D area)
    {
        if (!Alive)
        {
            return;
        }

        if (area is GreatWall u)
        {
            Target = u;
            Walk = false;
            Sprite.Play("attack");
        }
    }
    

    public override bool Hit((float value, DamageType damageType) value)
    {
        if (MathUtil.GetProbability(30))
        {
            AudioPlayNode.PlayAudio(GlobalEnemyNode, "res://assets/audio/attack/block.wav");
            Sprite.Play("block");
            Walk = false;
            return false;
        }

        return base.Hit(value);
    }
}
