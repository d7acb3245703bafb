/*
 * Enemy with speed 8, a health bar drawn 10 units higher and random health from 8 to 12;
 * AntspiderQueen spawns it on death.
 */
using Godot;

namespace Empty.preform.enemy.antspider_brood;

public partial class AntspiderBrood : BaseEnemy
{
    protected override float BloodBarOffsetY { get; } = -10;
    public override float BaseSpeed { get; } = 8;
    protected override float Health { get; set; } = GD.RandRange(8, 12);
    public static string Path = "res://preform/enemy/antspider_brood/AntspiderBrood.tscn";
}
