/*
 * Manual skill that gives a weapon one slow debuff of a set power, then frees itself. The power
 * comes from the export, or when left at 0 is drawn from _powerDict by MathUtil.SelectByWeight in
 * _Ready.
 */
using Empty.preform.deBuff;
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;
using System.Collections.Generic;

namespace Empty.preform.player_skill.skills.skill_slow;

public partial class SkillSlow : BaseSkill
{
	public override string SkillName { get; set; } = "缓慢";
	protected override string SkillDescription { get; set; } = "对士兵附加一层迟缓效果";
	protected override int SkillMoneyCost { get; set; } = 10;
	public override SkillType SkillUseType { get; set; } = SkillType.Manual;
	public override int AppearLevel { get; set; } = 0;
	public override int Weight { get; set; } = 0;

	[Export] private int _power;
	private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
		{2, 5000},
		{3, 2500},
		{5, 1000},
	};

	public override void _Ready()
	{
		base._Ready();
		Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/skill_slow.png");
		if (_power == 0) _power = (int)MathUtil.SelectByWeight(_powerDict);
	}


	public override bool SkillCheck(BaseWeapon weapon)
	{
		// A weapon with no positive damage is always rejected. Otherwise the flag from
		// GetDeBuffByName for slow at this power decides.
		if (weapon.Damage <= 0) return false;
		var (_, b) = weapon.GetDeBuffByName(DeBuffName.Slow, _power);
		return b;
	}

	protected override void AddToWeapon(BaseWeapon baseWeapon)
	{
		WeaponNode.HideWeaponInfo();
		// The id joins the skill name and the weapon Uid, so it differs for each weapon.
		baseWeapon.AddDeDeBuff(new DeBuffVo(DeBuffName.Slow, "skill_slow" + baseWeapon.Uid, 1, _power, 0));
		QueueFree();
	}

	public override string GetSkillDescription()
	{
		// The power is appended as a number, e.g. power 3 adds "3".
		return SkillDescription + _power;
	}
}
