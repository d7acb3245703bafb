/*
 * Weapon that places stone obstacles at random points around its shoot marker. Activation plays
 * the reload animation, and a looping tween places one stone per second. Each stone, when it
 * leaves the tree, schedules its own replacement after 10 seconds, so the stones keep their number
 * up themselves. In star mode, explosions spawn where stones appear and where they leave.
 */
using Empty.preform.weapon;
using Empty.preform.weapon.stone_factory;
using Empty.preform.weapon.util;
using Godot;
using Godot.Collections;
using Vector2 = Godot.Vector2;
using Timer = Godot.Timer;
using Empty.preform.bullet.fire_explosion;
using Empty.preform.build.stone;
using Empty.preform.effect.buff;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;

namespace Empty.preform.weapon.stone_factory
{
	#nullable enable
	public partial class StoneFactory : BaseWeapon
	{
		public static string Path = "res://preform/weapon/stone_factory/StoneFactory.tscn";
		public override WeaponNames WeaponName { get; set; } = WeaponNames.StoneFactory;
		public override float AttackRangeLimit { get; set; } = 160;
		public override int AttackSpeed { get; set; } = 1;
		public override int AttackSpeedLimit { get; set; } = 1;
		public override float AttackRange { get; set; } = 100;
		public override float Damage { get; set; } = 30;
		public override string Describe { get; set; } = "产生两块块石头 拦住敌人的去路";
		public override string StarDescribe { get; set; } = "产生石头,销毁石头会爆炸";
		private PackedScene _stoneScene = GD.Load<PackedScene>("res://preform/build/stone/Stone.tscn");
		private PackedScene _boomScene = GD.Load<PackedScene>("res://preform/bullet/fire_explosion/FireExplosion.tscn");

		public override void Activation()
		{
			base.Activation();
			AnimatedSprite!.Play("reload");
			// 创建石头
			var timer = CreateTween().SetLoops(2);
			timer.TweenInterval(1);
			timer.TweenCallback(Callable.From(CreateStone));
		}

		private void CreateStone()
		{
			float angle = GD.Randf() * Mathf.Tau; // 随机角度（0到360度）
			float distance = (float)GD.RandRange(35, AttackRange); // 随机距离（最小35到攻击范围）

			// 计算随机点的全局位置
			float x = ShootMarker2D!.GlobalPosition.X + Mathf.Cos(angle) * distance;
			// A point whose x falls outside 90..370 is dropped, and a fresh angle and distance are
			// drawn by recursion; y is not bounded.
			if (x < 90 || x > 370)
			{
				CreateStone();
				return;
			}

			float y = ShootMarker2D.GlobalPosition.Y + Mathf.Sin(angle) * distance;
			var stone = _stoneScene.Instantiate<Stone>();
			stone.GlobalPosition = new Vector2(x, y);
			GlobalBulletNode.AddBullet(stone);
			if (IsStar())
			{
				var bullet = _boomScene.Instantiate<FireExplosion>();
				bullet.InitBullet(this, stone.GlobalPosition, Vector2.Zero);
				GlobalBulletNode.AddBullet(bullet);
			}

			// Each stone that exits the tree starts one 10 s timer whose timeout calls
			// CreateStone, so stones regenerate one for one; the lambda reads the captured stone's
			// last GlobalPosition.
			stone.Connect(SignalName.TreeExited, Callable.From(() =>
			{
				// 如果是星级，石头爆炸
				if (IsStar())
				{
					var bullet = _boomScene.Instantiate<FireExplosion>();
					bullet.InitBullet(this, stone.GlobalPosition, Vector2.Zero);
					GlobalBulletNode.AddBullet(bullet);
				}

				// GetTree() is null-checked because the factory may itself be out of the tree by
				// then, and in that case no replacement is made.
				var timer = GetTree()?.CreateTimer(10);
				timer?.Connect(Timer.SignalName.Timeout, Callable.From(CreateStone));
			}));
		}

		public override string UnlockCondition { get; set; } = "游戏中获得总金币数量达到50000";

		public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
		{
			if (gameData.GetUserData().CoinSum >= 50000)
				return true;
			return base.UnlockWeapon(gameData, vector);
		}
	}
}
