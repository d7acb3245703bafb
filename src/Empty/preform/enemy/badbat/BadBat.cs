/*
 * Plain enemy whose only change is random starting health between 30 and 50.
 */
using Godot;

namespace Empty.preform.enemy.badbat;

public partial class BadBat : BaseEnemy
{
    protected override float Health { get; set; } = GD.RandRange(30, 50);
    public static string Path = "res://preform/enemy/badbat/BadBat.tscn";
}
