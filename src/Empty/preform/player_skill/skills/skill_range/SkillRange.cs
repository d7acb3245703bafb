/*
 * Rolls a range bonus of 5, 10 or 15 from a weighted table each time the node becomes ready, and
 * shows that value in the description. On use it adds the bonus to every current weapon.
 */
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;
using Godot.Collections;

namespace Empty.preform.player_skill.skills.skill_range;

public partial class SkillRange : BaseSkill
{
	public override string SkillName { get; set; } = "延伸";
	protected override string SkillDescription { get; set; } = "武器攻击距离增加：";
	protected override int SkillMoneyCost { get; set; } = 8;
	public override int AppearLevel { get; set; } = 7;
	private int _power;
	private Dictionary<Variant, int> _powerDict = new() {
		{5, 5000},
		{10, 2500},
		{15, 1000},
	};

	public override void _Ready()
	{
		base._Ready();
		_power = (int)MathUtil.SelectByWeight(_powerDict);
	}

	protected override bool SkillUse()
	{
		var count = 0;
		foreach (var baseWeapon in WeaponNode.GetCurrentWeapons())
		{
			if (baseWeapon.UpdateAttackRange(_power) > 0)
			{
				count++;
			}
		}

		// A weapon counts only if UpdateAttackRange returned a positive value; when none did, the
		// use shows a tip and reports failure by returning false.
		if (count == 0)
		{
			GameData.ShowTips("没有可用的武器");

			return false;
		}

		return true;
	}

	public override string GetSkillDescription()
	{
		return SkillDescription + _power;
	}
}
