/*
 * Enemy that casts a fire meteor 3 seconds after it is ready and every 30 seconds after that,
 * aimed at the current map's drag panel.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.skill.fire_meteor;
using Godot;

namespace Empty.preform.enemy.fire_mage;

public partial class FireMage : BaseEnemy
{
    protected override float Health { get; set; } = GD.RandRange(200, 400);
    public static readonly string Path = "res://preform/enemy/fire_mage/FireMage.tscn";
    private GlobalGameData _globalGameData = null!;
    private PackedScene _fireMeteor = GD.Load<PackedScene>("res://preform/skill/fire_meteor/Firemeteor.tscn");
    public override void _Ready()
    {
        base._Ready();
        _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        GetTree().CreateTimer(3).Timeout += CreateFireMeteor;
    }
    
    private void CreateFireMeteor()
    {
        // The next cast is scheduled first, so the cycle continues even when no drag panel is
        // found below.
        GetTree().CreateTimer(30).Timeout += CreateFireMeteor;
        Sprite.Play("skill");
        var dragPanel = _globalGameData.GetCurrentMap().GetFineDragPanel();
        if (dragPanel == null)
        {
            return;
        }
        // The meteor is parented to GlobalEnemyNode rather than to the mage.
        var meteor = _fireMeteor.Instantiate<Firemeteor>();
        meteor.InitFireMeteor(dragPanel);
        GlobalEnemyNode.AddChild(meteor);
    }
}
