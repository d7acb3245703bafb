/*
 * Poison debuff: adds a poison effect under the enemy, lowers its speed by 2 while active and
 * deals Strength poison damage on each interval tick.
 */
using Empty.preform.enemy;
using Empty.preform.hit_text;
using Godot;

namespace Empty.preform.deBuff;

public partial class PoisonDeBuff : DeBuff
{
    private readonly PackedScene _poisonEffectScene = GD.Load<PackedScene>("res://preform/effect/poison/EffectPoison.tscn");

    private Node2D _poisonEffect;
    private Timer  _timer;

    public override void Apply(BaseEnemy enemy)
    {
        base.Apply(enemy);
        _poisonEffect = _poisonEffectScene.Instantiate<Node2D>();
        enemy.AddChild(_poisonEffect);
        
        enemy.CurrentSpeed -= 2;
        
    }

    public override void Remove(BaseEnemy enemy)
    {
        base.Remove(enemy);
        // The effect was parented to the enemy, not this node, so freeing this node alone would
        // leave it.
        _poisonEffect.QueueFree();
        enemy.CurrentSpeed += 2;
    }

    protected override void OnTimerTimeout()
    {
        base.OnTimerTimeout();
        Enemy.Hit((Strength, DamageType.Poison));
    }
}
