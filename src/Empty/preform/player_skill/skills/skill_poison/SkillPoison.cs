/*
 * Lets a weapon gain a poison debuff whose power is rolled once in _Ready from a weighted table of
 * 1, 2 or 3, unless a nonzero value was already exported. SkillCheck admits only weapons with
 * positive damage for which GetDeBuffByName reports setBuff. AddToWeapon then attaches the debuff,
 * keyed by the weapon's Uid, and frees this skill node.
 */
using Empty.preform.deBuff;
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;
using Godot.Collections;

namespace Empty.preform.player_skill.skills.skill_poison;

public partial class SkillPoison : BaseSkill
{
	public override string SkillName { get; set; } = "抽毒";
	protected override string SkillDescription { get; set; } = "攻击吸取敌人生命：";
	protected override int SkillMoneyCost { get; set; } = 12;
	public override int Weight { get; set; } = 8;
	public override int AppearLevel { get; set; } = 10;
	public override SkillType SkillUseType { get; set; } = SkillType.Move;

	[Export] private int _power;
	private Dictionary<Variant, int> _powerDict = new() {
		{1, 5000},
		{2, 2500},
		{3, 1000},
	};

	public override void _Ready()
	{
		base._Ready();
		Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/4050.png");

		if (_power == 0)
		{
			_power = (int)MathUtil.SelectByWeight(_powerDict);
		}
	}

	public override bool SkillCheck(BaseWeapon weapon)
	{
		if (weapon.Damage <= 0)
		{
			return false;
		}

		// Only the second element of the returned tuple decides the check; the first value is
		// discarded here.
		var (_, setBuff) = weapon.GetDeBuffByName(DeBuffName.Poison, _power);
		return setBuff;
	}

	protected override void AddToWeapon(BaseWeapon baseWeapon)
	{
		WeaponNode.HideWeaponInfo();

		baseWeapon.AddDeDeBuff(new DeBuffVo(DeBuffName.Poison, "skill_poison" + baseWeapon.Uid, 2f, _power, 0.5f));
		QueueFree();
	}

	public override string GetSkillDescription()
	{
		return SkillDescription + _power;
	}
}
