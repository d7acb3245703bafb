/*
 * Stationary explosion that plays its boom sound once on entering the tree, then applies the
 * weapon's debuff and damage to each enemy area it overlaps, crediting kills to StoneFactory. It
 * is freed rather than recycled, either when its animation finishes or on bullet death.
 */
using Empty.preform.audio_play;
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.bullet.fire_explosion;

public partial class FireExplosion : BaseBullet
{
	protected override string HitAudio { get; set; } = "res://assets/audio/object/boom/boom_2.mp3";

	protected override string GetResPath() => "res://preform/bullet/fire_explosion/FireExplosion.tscn";

	private GlobalGameData _globalGameData;
	public override void _Ready()
	{
		base._Ready();
		AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
		_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
	}

	protected override void OnAreaEntered(Area2D area)
	{
		if (area is BaseEnemy enemy)
		{
			Weapon.ApplyDeBuff(enemy);
			if (enemy.Hit(Weapon.GetDamage()))
			{
				_globalGameData.GetUserData().UpdateKillCount(WeaponNames.StoneFactory, 1);
			}
		}
	}

	/// <summary>
	/// Stores only spawn time, weapon, position and bounce limit; target is ignored, so the
	/// explosion stays where it was spawned.
	/// </summary>
	public override void InitBullet(BaseWeapon weapon, Vector2 position, Vector2 target, int maxBounces = 0)
	{
		SpawnTime = Time.GetTicksMsec();
		Weapon = weapon;
		GlobalPosition = position;
		MaxBounces = maxBounces;
	}


	/// <summary>
	/// Added with AddBullet, never taken from the pool, so it is freed instead of recycled.
	/// </summary>
	public override void BulletDeath()
	{
		QueueFree();
	}

	private void animation_finished()
	{
		QueueFree();
	}
}
