/*
 * Helper bound to one weapon tile that handles its UI and state chores: panel style, sprites, ammo
 * label and number tag, reload and fire checks, activation, buffs, resizing, lock icons and
 * recoil. It reads and writes the weapon's public members directly. InitStyleBox fills Sprite,
 * AnimatedSprite and BulletCountLabel, which later calls such as GetSprite and UpdateWeaponSize
 * rely on.
 */
using Godot;
using Empty.preform.effect.buff;
using Empty.preform.global_node.weapon_node;
using Empty.preform.number_tag;
using Lock = Empty.preform.Object.Lock.Lock;

namespace Empty.preform.weapon.util
{
	public class WeaponsUtil
	{
		private BaseWeapon _weapon;
		private GlobalWeaponNode _globalWeaponNode;
		private PackedScene _tagScene;
		private PackedScene _buffScene;
		private readonly PackedScene _lockScene;

		public WeaponsUtil(BaseWeapon weapon, GlobalWeaponNode globalWeaponNode)
		{
			_weapon = weapon;
			_globalWeaponNode = globalWeaponNode;
			_tagScene = GD.Load<PackedScene>("res://preform/number_tag/NumberTag.tscn");
			_buffScene = GD.Load<PackedScene>("res://preform/effect/buff/BuffAdd.tscn");
			_lockScene = ResourceLoader.Load<PackedScene>("res://preform/object/lock/Lock.tscn", null, ResourceLoader.CacheMode.Reuse);
		}

		public void InitStyleBox()
		{
			// GetTagColor yields a pair: Item1 is the tag number that is shown and stored on the
			// weapon, and Item2 is the panel background colour.
			var tagColor = _globalWeaponNode.GetTagColor(_weapon.WeaponName);
			var styleBox = new StyleBoxFlat();
			styleBox.BgColor = tagColor.Item2;
			styleBox.CornerRadiusTopLeft = 5;
			styleBox.CornerRadiusTopRight = 5;
			styleBox.CornerRadiusBottomRight = 5;
			styleBox.CornerRadiusBottomLeft = 5;
			_weapon.AddThemeStyleboxOverride("panel", styleBox);
			_weapon.Sprite = _weapon.GetNodeOrNull<Sprite2D>("Sprite2D");
			_weapon.AnimatedSprite = _weapon.GetNodeOrNull<AnimatedSprite2D>("AnimatedSprite2D");
			// The tile is fixed at 50x50, and the pivot and sprites sit at (25, 25), so scaling
			// and rotation happen about its centre.
			_weapon.Size = new Vector2(50, 50);
			_weapon.PivotOffset = _weapon.Size / 2;
			if (_weapon.Sprite != null)
				_weapon.Sprite.Position = _weapon.Size / 2;
			if (_weapon.AnimatedSprite != null)
			{
				_weapon.AnimatedSprite.Position = _weapon.Size / 2;
				_weapon.AnimatedSprite.Connect(AnimatedSprite2D.SignalName.AnimationFinished, Callable.From(_weapon.OnAnimationFinished));
			}

			// The ammo label is made only when capacity is positive, so BulletCountLabel stays
			// null for weapons without ammo.
			if (_weapon.BulletCapacity > 0)
				CreateLabel(_weapon.BulletCapacity.ToString());

			var numberTag = _tagScene.Instantiate<NumberTag>();
			numberTag.SetNumber(tagColor.Item1, _weapon.Size);
			_weapon.AddChild(numberTag);
			_weapon.NumberTag = tagColor.Item1;
		}

		private void CreateLabel(string text)
		{
			var label = new Label { Text = text };
			label.AddThemeColorOverride("font_outline_color", Colors.Black);
			label.AddThemeConstantOverride("outline_size", 3);
			// Placed 13 px above the bottom edge, for example y = 37 on a 50 px tile;
			// UpdateWeaponSize recomputes this on resize.
			label.Position = new Vector2(3, _weapon.Size.Y - 13);
			_weapon.AddChild(label);
			_weapon.BulletCountLabel = label;
		}

		public bool NeedReload()
		{
			// Zero capacity means there is no ammo system. Otherwise a reload is needed only when
			// the magazine is not full and the range node reports no reload enemies.
			if (_weapon.BulletCapacity == 0 || _weapon.IsReloading)
				return false;
			if (_weapon.BulletCount < _weapon.BulletCapacity && _weapon.AttackRangeNode.GetReloadEnemiesCount() == 0)
				return true;
			return false;
		}

		public bool CanFire()
		{
			// Capacity of zero or less fires freely; otherwise at least one bullet must remain.
			if (_weapon.BulletCapacity <= 0)
				return true;
			if (_weapon.BulletCount > 0)
				return true;
			return false;
		}

		public void ActivationDataChange()
		{
			foreach (var child in _weapon.GetChildren())
			{
				if (child is NumberTag)
					child.QueueFree();
			}

			(_weapon.GetThemeStylebox("panel") as StyleBoxFlat)!.BgColor = new Color(1, 1, 1, 0.2f);
			if (_weapon.IsLocked)
				UnLock();
			if (_weapon.WeaponType == WeaponType.Attack)
				_globalWeaponNode.EmissionWeaponUpdate(_weapon, WeaponUpdateTag.Add);
		}

		public void AddBuff(BuffType buffType, float duration)
		{
			// A zero duration adds nothing; any other value, negative included, goes to InitBuff.
			if (duration == 0)
				return;
			var buff = _buffScene.Instantiate<BuffAdd>();
			buff.InitBuff(buffType, duration);
			_weapon.AddChild(buff);
		}

		public void UpdateWeaponSize(Vector2 size)
		{
			_weapon.Size = size;
			// GetSprite returns null when the tile has neither sprite node, and then there is none
			// to centre.
			if (GetSprite() != null) GetSprite().Position = size / 2;
			if (_weapon.BulletCountLabel != null)
				_weapon.BulletCountLabel.Position = new Vector2(3, _weapon.Size.Y - 13);
			_weapon.PivotOffset = size / 2;
		}

		public void CreateLock()
		{
			_weapon.IsLocked = true;
			var lockNode = _lockScene.Instantiate<Lock>();
			// The lock icon sits 10 px in from the bottom-right corner, for example at (40, 40) on
			// a 50 px tile.
			lockNode.Position = _weapon.Size - new Vector2(10, 10);
			_weapon.AddChild(lockNode);
		}

		public void UnLock()
		{
			_weapon.IsLocked = false;
			// Every Lock child is freed, so repeated CreateLock calls are all undone.
			foreach (var child in _weapon.GetChildren())
			{
				if (child is Lock)
					child.QueueFree();
			}
		}

		public void GunRecoil(Node2D sprite, float recoilDistance = 5f, float returnDuration = 0.1f)
		{
			var center = _weapon.Size / 2;
			// The offset points opposite the sprite's facing; rotation 0 gives (-5, 0). The two
			// tweens run in sequence, so the kick and return take twice returnDuration.
			var recoilOffset = Vector2.Right.Rotated(sprite.Rotation - Mathf.Pi) * recoilDistance;
			var tween = sprite.CreateTween();
			tween.TweenProperty(sprite, "position", center + recoilOffset, returnDuration)
				.SetTrans(Tween.TransitionType.Cubic).SetEase(Tween.EaseType.Out);
			tween.TweenProperty(sprite, "position", center, returnDuration)
				.SetTrans(Tween.TransitionType.Cubic).SetEase(Tween.EaseType.In);
		}

		public Node2D GetSprite()
		{
			if (_weapon.Sprite != null)
				return _weapon.Sprite;
			return _weapon.AnimatedSprite;
		}
	}
}
