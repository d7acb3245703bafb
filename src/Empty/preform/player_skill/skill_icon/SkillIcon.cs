/*
 * Shows one skill offer as a clickable panel. InitSkillIcon takes a skill node, keeps it as a
 * hidden child and fills the labels from it. On the "click" action it calls the skill's UseSkill.
 * Only when that returns true does it play the coin sound and emit SkillUse, leaving the parent to
 * react.
 */
using Empty.preform.audio_play;
using Godot;
using Empty.preform.global_node.enemy_node;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.player_skill.skills;

namespace Empty.preform.player_skill.skill_icon;

public partial class SkillIcon : Panel
{
	// 节点属性
	[Export] private Label _skillNameLabel;
	[Export] private RichTextLabel _skillDescriptionLabel;
	[Export] private Label _moneyCostLabel;
	[Export] private Label _useCountLabel;
	// 内部属性
	private BaseSkill _skill;
	private GlobalGameData _gameData;
	private GlobalWeaponNode _weaponNode;
	private GlobalEnemyNode _globalEnemyNode;

	
	// 自定义信号：技能使用
	[Signal]
	public delegate void SkillUseEventHandler();
	
	public override void _Ready()
	{
		base._Ready();
		_gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		_weaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
		_globalEnemyNode = GetNode<GlobalEnemyNode>("/root/GlobalEnemyNode");
	}

	
	public void InitSkillIcon(BaseSkill skill)
	{
		this._skill = skill;
		// The skill stays hidden but becomes a child, so it is freed together with the icon.
		_skill.Hide();
		AddChild(_skill);
		_skillNameLabel.Text = skill.SkillName;
		_skillDescriptionLabel.Text = skill.GetSkillDescription();
		_moneyCostLabel.Text = skill.GetMoneyCost().ToString();
		// For a max of 1 or less, the use-count label keeps whatever text the scene gives it.
		if (skill.UseCountMax > 1)
		{
			_useCountLabel.Text = "可用次数:"+skill.UseCountMax.ToString();
		}
	}

	private void _on_gui_input(InputEvent @event)
	{
		if (@event.IsActionPressed("click"))
		{
			// A false result, such as a failed purchase, leaves the panel unchanged and emits
			// nothing.
			var success = _skill.UseSkill();
			if (success)
			{
				// 播放购买成功音效
				AudioPlayNode.PlayAudio(_gameData,"res://assets/audio/object/coin/gold.wav");
				// 发射自定义信号，通知父节点技能使用成功
				EmitSignal(SignalName.SkillUse);
				
			}
		}
	}


}
