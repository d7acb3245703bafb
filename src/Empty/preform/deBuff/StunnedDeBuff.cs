/*
 * Stops an enemy for as long as the debuff lasts and adds a visual effect to it, then restores the
 * enemy's speed on removal.
 */
using Empty.preform.enemy;
using Empty.preform.hit_text;
using Godot;

namespace Empty.preform.deBuff;

public partial class StunnedDeBuff : DeBuff
{
	private readonly PackedScene _effectScene = GD.Load<PackedScene>("res://preform/effect/stunned/EffectStunned.tscn");
	private Node2D _effectNode;

	private Timer _timer;

	private float _speed = 0;

	public override void Apply(BaseEnemy enemy)
	{
		base.Apply(enemy);
		_effectNode = _effectScene.Instantiate<Node2D>();
		enemy.AddChild(_effectNode);

		// The saved speed is what Remove adds back, so an enemy at 120 drops to 0 and returns to
		// 120.
		_speed = enemy.CurrentSpeed;
		enemy.CurrentSpeed -= _speed;
	}

	public override void Remove(BaseEnemy enemy)
	{
		base.Remove(enemy);
		_effectNode.QueueFree();

		enemy.CurrentSpeed += _speed;
	}
	protected override void OnTimerTimeout()
	{
		base.OnTimerTimeout();
		// Each timer tick deals Strength as Fire damage.
		Enemy.Hit((Strength, DamageType.Fire));
	}
}
