/*
 * Applies a fresh slow debuff and a fresh damage debuff to every enemy present when the skill is
 * triggered, after playing a sound; the damage comes from the game level. With no enemies it only
 * shows a tip and returns before base.ActivateSkill, so the base activation step runs only when
 * debuffs were handed out.
 */
using System.Linq;
using Empty.preform.audio_play;
using Empty.preform.deBuff;
using Godot;

namespace Empty.preform.player_skill.skills.skill_ice;

public partial class SkillIce : BaseSkill
{
	public override string SkillName { get; set; } = "严寒";
	protected override string SkillDescription { get; set; } = "使场上所有敌人减速3s,并受到持续伤害";
	protected override int SkillMoneyCost { get; set; } = 10;
	public override int AppearLevel { get; set; } = 8;
	public override int Weight { get; set; } = 10;
	public override SkillType SkillUseType { get; set; } = SkillType.Manual;

	public override int UseCountMax { get; } = 2;


	public override void _Ready()
	{
		base._Ready();
		Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/1060.png");
	}

	public override void ActivateSkill()
	{
		var enemies = EnemyNode.GetAllEnemies().ToList();
		if (enemies.Count == 0)
		{
			GameData.ShowTips("没有敌人");
			return;
		}

		AudioPlayNode.PlayAudio(GameData, "res://assets/audio/skill/ice_meteor.mp3");
		foreach (var enemy in enemies)
		{
			// New debuff instances are created inside the loop, so no two enemies share a debuff
			// object.
			var slow = new SlowDeBuff();
			slow.InitBuff("skill_ice_slow", 3, 5f, 0);
			var damage = new DamageDeBuff();
			damage.InitBuff("skill_ice_damage", 3, Mathf.CeilToInt(GameData.GetGameLevel()), 0.3f);
			enemy.AddDeBuff(slow);
			enemy.AddDeBuff(damage);
		}

		base.ActivateSkill();
	}
}
