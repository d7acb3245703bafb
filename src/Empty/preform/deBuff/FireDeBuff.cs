/*
 * Burning debuff: shows a fire effect on the enemy, raises its speed by 4 while active and deals
 * Strength fire damage on each interval tick.
 */
using Empty.preform.enemy;
using Empty.preform.hit_text;
using Godot;

namespace Empty.preform.deBuff;

public partial class FireDeBuff : DeBuff
{
    private readonly PackedScene _effectScene = GD.Load<PackedScene>("res://preform/effect/fire/EffectFire.tscn");

    private Node2D _effectNode;
    private Timer  _timer;

    public override void Apply(BaseEnemy enemy)
    {
        base.Apply(enemy);
        _effectNode = _effectScene.Instantiate<Node2D>();
        enemy.AddChild(_effectNode);

        // Remove subtracts the same fixed 4, so the net change is zero.
        enemy.CurrentSpeed += 4;
    }

    public override void Remove(BaseEnemy enemy)
    {
        base.Remove(enemy);
        _effectNode.QueueFree();
        enemy.CurrentSpeed -= 4;
    }

    protected override void OnTimerTimeout()
    {
        base.OnTimerTimeout();
        Enemy.Hit((Strength, DamageType.Fire));
    }
}
