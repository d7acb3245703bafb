/*
 * Shows details for either a weapon or a skill in a canvas layer. InitInfo clears old stat rows
 * and adds a row for each nonzero stat, showing an attack weapon's stats or a buff/util weapon's
 * description. It then sets a pulsing tag button whose action depends on the weapon's lock and
 * active state. Pressing the button runs that stored action on the stored weapon. Hiding the layer
 * hides the optional sections again, so the next Init call shows only the ones it needs.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.player_skill.skills;
using Empty.preform.weapon;

namespace Empty.preform.ui.weapon_info
{
	public partial class WeaponInfo: CanvasLayer
	{
		[Export]
		private Panel _panel;

		[Export]
		private Label _nameLabel;

		[Export]
		private GridContainer _gridDescribe;

		[Export]
		private RichTextLabel _describeLabel;

		[Export]
		private Control _starControl;

		[Export]
		private RichTextLabel _starLabel;

		[Export]
		private TextureButton _tagButton;

		private BaseWeapon _weapon;
		private BaseSkill _skill;
		private TagType _tagType;
		private bool _selectPage;
		private GlobalGameData _globalGameData;
		private GlobalWeaponNode _globalWeaponNode;

		private Tween _tagTween;


		public override void _Ready()
		{
			base._Ready();
			// These autoload paths must exist in the scene tree before _Ready, or GetNode throws.
			_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
			_globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");

		}

		public void InitSkillInfo(BaseSkill skill)
		{
			_skill = skill;
			_nameLabel.Text = skill.SkillName;
			_describeLabel.Show();
			_describeLabel.Text = skill.GetSkillDescription();
			_tagButton.Hide();
		}

		public BaseSkill GetSkill()
		{
			return _skill;
		}

		public void InitInfo(BaseWeapon weapon)
		{
			// QueueFree is deferred, so the old labels stay in the grid until the end of the
			// frame.
			foreach(var child in _gridDescribe.GetChildren(false))
			{
				child.QueueFree();
			}
			
			_weapon = weapon;
			
			_nameLabel.Text = weapon.WeaponName.ToString();

			if (weapon.WeaponType == WeaponType.Attack)
			{
				_gridDescribe.Show();
				AddGridLabel("攻击力", weapon.ShowDamage());
				AddGridLabel("攻击速度", weapon.GetCurrentAttackSpeed(), weapon.AttackSpeedLimit);
				AddGridLabel("攻击距离", weapon.AttackRange, weapon.AttackRangeLimit);
				AddGridLabel("暴击率", weapon.CriticalHitRate, 100);

				// The critical damage row shows critical damage added to the shown damage, not the
				// raw critical bonus.
				if (weapon.CriticalHitRate > 0)
					AddGridLabel("暴击伤害", weapon.CriticalDamage + weapon.ShowDamage());

				AddGridLabel("反弹次数", weapon.MaxBounces, weapon.BounceLimit);
				AddGridLabel("弹夹容量", weapon.BulletCapacity);
				
				if(weapon.Describe != "")
					_gridDescribe.AddChild(new Label(){Text = weapon.Describe});
			}
			else if (weapon.WeaponType == WeaponType.Buff || weapon.WeaponType == WeaponType.Util)
			{
				_describeLabel.Show();
				_describeLabel.Text = weapon.Describe;
			}

			// Only null hides this, so an empty StarDescribe still shows the star section.
			if (weapon.StarDescribe != null)
			{
				_starControl.Show();
				_starLabel.Text = weapon.StarDescribe;
			}

			TagShow(weapon);
		}

		private void TagShow(BaseWeapon weapon)
		{
			// The old tween is killed first so that calling InitInfo again does not stack pulses.
			_tagTween?.Kill();
			_tagTween = CreateTween();
			// Five loops, each fading alpha from 0.2 to 1 over 0.3 seconds with sine easing.
			_tagTween.SetLoops(5);
			_tagTween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
			
			_tagTween.TweenProperty(_tagButton, "modulate", new Color(1,1,1,1), 0.3f)
				.From(new Color(1,1,1,0.2f));
			
			
			
			_tagButton.Show();

			// Checks run in order: a locked weapon offers unlock, an active one offers delete, and
			// any other offers lock.
			if (weapon.IsLocked)
			{
				_tagType = TagType.Unlock;
				_tagButton.TextureNormal = GD.Load<Texture2D>("res://assets/images/object/operate/unlock.png");
				return;
			}

			if (weapon.IsActive())
			{
				_tagType = TagType.Delete;
				_tagButton.TextureNormal = GD.Load<Texture2D>("res://assets/images/object/operate/delete.png");
				return;
			}
			
			if(!weapon.IsLocked)
			{
				_tagType = TagType.Lock;
				_tagButton.TextureNormal = GD.Load<Texture2D>("res://assets/images/object/operate/lock.png");
				return;
			}
		}

		/// <summary>
		/// Acts on the tag chosen by the last TagShow; None does nothing.
		/// </summary>
		private void _on_tag_button_pressed()
		{
			if (_tagType == TagType.Unlock)
			{ 
				_weapon.Unlock();
				return;
			}

			if (_tagType == TagType.Delete)
			{
				_weapon.RemoveWeapon();
				return;
			}
			
			if(_tagType == TagType.Lock)
				_weapon.Lock();
		}

		private void AddGridLabel(string title, float value, float limit = 0)
		{
			if (CreateLabel(title, value, limit) is Label result)
			{
				_gridDescribe.AddChild(result);
			}
		}
		
		private Label CreateLabel(string title, float value, float limit = 0)
		{
			// Zero values give no label, so those stat rows are left out. For example, value 12.6
			// and limit 20 give "title: 13 / 20", because format "0" rounds.
			if (value == 0) return null;
			Label label = new Label();
			string content = title + ": " + value.ToString("0");

			if (limit != 0)
			{
				content += " / " + limit.ToString("0");
			}

			label.Text = content;
			
			return label;
		}


		private void on_visibility_changed()
		{
			if (!this.IsVisible())
			{	
				_gridDescribe.Hide();
				_describeLabel.Hide();
				_starControl.Hide();
				
			}
			
		}

		/// <summary>
		/// A click anywhere on the panel emits the clear signal on the global weapon node.
		/// </summary>
		private void _on_panel_gui_input(InputEvent @event)
		{
			if (@event.IsActionPressed("click"))
			{
				_globalWeaponNode.EmitSignalClear();
			}
		}

		public BaseWeapon GetWeapon()
		{
			return _weapon;
		}

		private enum TagType
		{
			None = 0,
			Lock = 1,
			Unlock = 2,
			Delete = 3,
		}
	}
}
