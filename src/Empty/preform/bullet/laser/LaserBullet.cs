/*
 * Laser strike area that animates in, damages enemies it overlaps, can sweep sideways, then frees
 * itself. InitBullet must run before the node enters the tree, because _Ready reads the position
 * and move type it sets to build one sequential tween.
 */
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.bullet.laser
{
	public partial class LaserBullet : Area2D
	{
		[Export] private AudioStreamPlayer2D _laserSound;
		[Export] private CollisionShape2D _collision;
		[Export] private Line2D _laserLine;
		private LaserMoveType _moveType = LaserMoveType.None;
		private BaseWeapon _weapon;
		public override void _Ready()
		{
			base._Ready();
			var tween = CreateTween();
			// Over 0.3 seconds t goes from 0 to 500, with points at +t and -t, so the finished
			// beam is 1000 pixels long.
			tween.TweenMethod(Callable.From((float t) => { _laserLine.Points = new Vector2[]{new(0,t),new(0,-t)};}), 0,500, 0.3);
			// Hits can only begin after the beam reaches full length; monitoring is set deferred
			// rather than directly.
			tween.TweenCallback(Callable.From(() => { SetDeferred("monitoring", true); }));
			tween.TweenProperty(this, "modulate", new Color(1, 1, 1, 1), 0.2).From(new Color(1, 1, 1, 0))
				.SetEase(Tween.EaseType.In).SetTrans(Tween.TransitionType.Back);
			tween.TweenProperty(this, "modulate", new Color(1, 1, 1, 1), 0.2).From(new Color(1, 1, 1, 0))
				.SetEase(Tween.EaseType.In).SetTrans(Tween.TransitionType.Back);
			// Left plays the sound and sweeps to x = 0, Right sweeps to x = 400, each over one
			// second; None leaves the laser in place.
			switch (_moveType)
			{
				case LaserMoveType.Left:
					_laserSound.Play();
					tween.TweenProperty(this, "position", new Vector2(0, Position.Y), 1);
					break;
                    case LaserMoveType.Right:
                        tween.TweenProperty(this, "position", new Vector2(400, Position.Y), 1f);
                        break;
				default: break;
			}
			tween.Finished += QueueFree;
		}

		public void InitBullet(BaseWeapon weapon, Vector2 pos,
			LaserMoveType moveType = LaserMoveType.None)
		{
			Position = pos;
			_moveType = moveType;
			_weapon = weapon;
		}

		private void _on_area_entered(Area2D area)
		{
			if (area is BaseEnemy enemy)
			{
				_weapon.ApplyDeBuff(enemy);
				if (enemy.Hit(_weapon.GetDamage()))
				{
					GetNode<GlobalGameData>("/root/GlobalGameData").GetUserData().UpdateKillCount(_weapon.WeaponName, 1);
				}
			}
		}
	}
}
