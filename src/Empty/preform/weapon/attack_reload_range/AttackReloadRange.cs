/*
 * Counts the enemy areas inside a circular Area2D. Enemies join the list on entering and leave it
 * on exiting or on their Death event; the death handler is subscribed on entry and removed on
 * exit.
 */
using System.Collections.Generic;
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.weapon.attack_reload_range;
public partial class AttackReloadRange : Area2D
{
	[Export] private CollisionShape2D _rangeShape;
	private float _radius;
	private readonly List<BaseEnemy> _enemies = [];

	// 初始化范围大小
	public void InitSize(float radius)
	{
		this._radius = radius;
		// A new CircleShape2D replaces the old shape instead of resizing it.
		_rangeShape.Shape = new CircleShape2D() { Radius = _radius };
	}

	public void UpdateRange(float radius)
	{
		this._radius = radius;
		_rangeShape.Shape = new CircleShape2D() { Radius = radius };
	}

	private void on_area_entered(Area2D area)
	{
		if (area is BaseEnemy enemy)
		{
			_enemies.Add(enemy);
			// This lets a dying enemy leave the count even without an exit event.
			enemy.Death += EnemyDie;
		}
	}

	private void on_area_exited(Area2D area)
	{
		if (area is BaseEnemy enemy)
		{
			_enemies.Remove(enemy);
			enemy.Death -= EnemyDie;
		}
	}

	private void EnemyDie(BaseEnemy enemy)
	{
		_enemies.Remove(enemy);
	}

	// 获取敌人数量
	public int GetEnemyCount()
	{
		return _enemies.Count;
	}
}
