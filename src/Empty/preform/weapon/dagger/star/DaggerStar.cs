/*
 * Star projectile that plays a hit sound and deals its set damage as normal damage to any enemy
 * area it touches.
 */
using Godot;
using Empty.preform.enemy;
using Empty.preform.hit_text;

namespace Empty.preform.weapon.dagger.star;

public partial class DaggerStar : Node2D
{
	private float _damage = 0;

	[Export] private AudioStreamPlayer2D _hitAudio;

	public void SetDamage(float damage)
	{
		_damage = damage;
	}

	private void on_area_entered(Area2D area)
	{
		if (area is BaseEnemy enemy)
		{
			_hitAudio.Play();
			enemy.Hit((_damage, DamageType.Normal));
		}
	}
}
