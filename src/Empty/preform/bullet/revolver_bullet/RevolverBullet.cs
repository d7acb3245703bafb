/*
 * Bullet with speed 400 and this scene path; on hitting an enemy it applies the base hit first.
 */
using Godot;
using Empty.preform.enemy;

namespace Empty.preform.bullet.revolver_bullet;

public partial class RevolverBullet : BaseBullet
{
	public static readonly string Path = "res://preform/bullet/revolver_bullet/RevolverBullet.tscn";

	protected override string HitAudio { get; set; }
	protected override float Speed { get; set; } = 400;

	protected override void BulletHit(BaseEnemy enemy)
	{
		base.BulletHit(enemy);
		// Star weapons also push the enemy 5 units up, since negative y points up in Godot.
		if (Weapon!.IsStar())
			enemy.Position += new Vector2(0, -5);
	}

	protected override string GetResPath() => Path;
}
