/*
 * Enemy that leaves one AntspiderBrood behind when it dies.
 */
using Empty.preform.enemy.antspider_brood;
using Godot;

namespace Empty.preform.enemy.antspider_queen;

public partial class AntspiderQueen : BaseEnemy
{
    public override float BaseSpeed { get; } = 6;
    protected override float Health { get; set; } = GD.RandRange(40, 50);
    public static string Path = "res://preform/enemy/antspider_queen/AntspiderQueen.tscn";
    private PackedScene _broodScene = GD.Load<PackedScene>("res://preform/enemy/antspider_brood/AntspiderBrood.tscn");

    protected override void Die()
    {
        // Base death handling runs first, then the brood is added through GlobalEnemyNode at the
        // queen's last global position.
        base.Die();
        var brood = _broodScene.Instantiate<AntspiderBrood>();
        GlobalEnemyNode.AddEnemy(brood, GlobalPosition);
    }
}
