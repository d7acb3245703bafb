/*
 * Stinger enemy that stops and attacks when it touches a GreatWall.
 */
using Godot;
using Empty.preform.build.great_wall;

namespace Empty.preform.enemy.stinger;

public partial class Stinger : BaseEnemy
{
    public static readonly string Path = "res://preform/enemy/stinger/Stinger.tscn";
    public override EnemyTypes EnemyType { get; set; }
    protected override float Health { get; set; } = GD.RandRange(40, 50);

    /// <summary>
    /// Replaces the base handling entirely. Other areas are ignored, and a dead Stinger reacts to
    /// nothing.
    /// </summary>
    protected override void OnAreaEntered(Area2D area)
    {
        if (!Alive)
        {
            return;
        }

        if (area is GreatWall greatWall)
        {
            Target = greatWall;
            Walk = false;
            Sprite.Play("attack");
        }
    }
}
