/*
 * Permanently raises attack speed on every current weapon, using a power rolled once when the node
 * is ready. SkillUse hands that power to each weapon returned by WeaponNode and counts the weapons
 * whose UpdateAttackSpeed returns a positive value. If none count, it shows a tip and reports
 * failure. The description appends the same rolled power that SkillUse applies.
 */
using System.Collections.Generic;
using Empty.preform.util;
using Godot;

namespace Empty.preform.player_skill.skills.skill_speed
{
	public partial class SkillAttackSpeed : BaseSkill
	{
		private int _power = 0;

		/// <summary>
		/// The twenty candidate powers run from 5 to 100 in steps of 5, and each one carries the
		/// same weight of 10.
		/// </summary>
		private Godot.Collections.Dictionary<Variant, int> _powerDict =
			new Godot.Collections.Dictionary<Variant, int>
			{
				{ 5, 10 }, { 10, 10 }, { 15, 10 }, { 20, 10 }, { 25, 10 }, { 30, 10 },
				{ 35, 10 }, { 40, 10 }, { 45, 10 }, { 50, 10 }, { 55, 10 }, { 60, 10 },
				{ 65, 10 }, { 70, 10 }, { 75, 10 }, { 80, 10 }, { 85, 10 }, { 90, 10 },
				{ 95, 10 }, { 100, 10 }
			};


		public override string SkillName { get; set; } = "攻击速度增长";
		protected override string SkillDescription { get; set; } = "攻击速度+";
		protected override int SkillMoneyCost { get; set; } = 5;

		public override int AppearLevel { get; set; } = 0;
		
		public override void _Ready()
		{
			base._Ready();
			// The roll happens after base._Ready. Until then _power stays 0, so the description
			// would read 0.
			this._power = (int)MathUtil.SelectByWeight(this._powerDict);
		}
		
		
		protected override bool SkillUse()
		{
			int updateCount = 0;
			foreach (var weapon in WeaponNode.GetCurrentWeapons())
			{
				// A weapon whose UpdateAttackSpeed returns 0 or less is not counted.
				if (weapon.UpdateAttackSpeed(_power) > 0)
				{
					updateCount++;
				}
			}

			// This is also reached when there are no current weapons at all.
			if (updateCount == 0)
			{
				GameData.ShowTips("没有可用的武器");
				return false;
			}
			else
			{
				return true;
			}
		}

		public override string GetSkillDescription()
		{
			return SkillDescription + _power.ToString();
		}
	}
}
