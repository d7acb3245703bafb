/*
 * Grants a temporary attack speed boost to one weapon. The boost is added when the skill attaches
 * and subtracted again in ClearSkill. The power is the exported value, or a weighted roll from 5
 * to 100 when that value is left at 0. Attaching also sets ClearLevel to two game levels ahead.
 * SkillCheck turns away a missing weapon or one already at its attack speed limit.
 */
using System.Collections.Generic;
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.player_skill.skills.skill_speed_temp
{
	public partial class SkillSpeedTemp : BaseSkill
	{
		[Export] private int _power = 0;

		private Godot.Collections.Dictionary<Variant, int> _powerDict =
			new Godot.Collections.Dictionary<Variant, int>
			{
				{ 5, 10 }, { 10, 10 }, { 15, 10 }, { 20, 10 }, { 25, 10 }, { 30, 10 },
				{ 35, 10 }, { 40, 10 }, { 45, 10 }, { 50, 10 }, { 55, 10 }, { 60, 10 },
				{ 65, 10 }, { 70, 10 }, { 75, 10 }, { 80, 10 }, { 85, 10 }, { 90, 10 },
				{ 95, 10 }, { 100, 10 }
			};

		
		public override string SkillName { get; set; } = "攻击速度+";
		protected override string SkillDescription { get; set; } = "内置冷却，时间结束后攻速还原。攻击速度+";
		protected override int SkillMoneyCost { get; set; } = 10;
		public override SkillType SkillUseType { get; set; } = SkillType.Move;
		public override int AppearLevel { get; set; } = 1;
		public override int Weight { get; set; } = 10;

		public override void _Ready()
		{
			base._Ready();
			// A nonzero value set in the editor or before _Ready is kept, and no roll is made.
			if (this._power == 0)
			{
				_power = (int)MathUtil.SelectByWeight(this._powerDict);
			}

			this.Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/3000.png");
		}
		
		protected override void AddToWeapon(BaseWeapon baseWeapon)
		{
			base.AddToWeapon(baseWeapon);
			// Because of the ClearLevel check, the boost is applied only on the first attach,
			// while ClearLevel is 0. For example, at game level 3, ClearLevel becomes 5.
			if (this.ClearLevel == 0)
			{
				this.ClearLevel = GameData.GetGameLevel() + 2;
				Weapon.UpdateTemporaryAttackSpeed(_power);
			}
		}

		public override void ClearSkill()
		{
			// The same _power is subtracted before base clearing, so a boost of 35 added on attach
			// is removed as 35.
			Weapon.UpdateTemporaryAttackSpeed(_power * -1);
			base.ClearSkill();
		}


		public override bool SkillCheck(BaseWeapon weapon)
		{
			if (weapon == null)
				return false;

			// A weapon already exactly at its limit is also rejected.
			if (weapon.GetCurrentAttackSpeed() >= weapon.AttackSpeedLimit)
				return false;

			return true;
		}

		public override string GetSkillDescription()
		{
			return SkillDescription + _power.ToString();
		}
	}
}
