/*
 * Temporary attack-range skill. On ready it settles a range bonus, and it adds that bonus to a
 * weapon when attached. It records ClearLevel as two levels past the current game level, and it
 * subtracts the same bonus when cleared.
 */
using Godot;
using Empty.preform.player_skill;
using System.Runtime.CompilerServices;
using Empty.preform.util;
using System.Collections.Generic;
using Empty.preform.weapon;

namespace Empty.preform.player_skill.skills.skill_range_temp;

public partial class SkillRangeTemp : BaseSkill 
{
    public override string SkillName { get; set; } = "远程武器";
    
    protected override string SkillDescription { get; set; } = "指定武器攻击范围临时增加";

    // skill_power 威力
    [Export] private int _power = 0;

    private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
        {1, 5000},
        {2, 2500},
        {3, 1000},
    };

    protected override int SkillMoneyCost { get; set; } = 20;

    public override SkillType SkillUseType { get; set; } = SkillType.Move;

    public override int AppearLevel { get; set; } = 0;

    public override int Weight { get; set; } = 10;

    // Called when the node enters the scene tree for the first time.
    public override void _Ready() {
        base._Ready();
        // A nonzero exported _power is kept. Only 0 triggers a weighted pick among keys 1, 2 and
        // 3, where power 1 carries the largest weight (5000 of 8500).
        if (_power == 0) {
            _power = (int)MathUtil.SelectByWeight(_powerDict);
        }

        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/4030.png");
    }

    protected override void AddToWeapon(BaseWeapon baseWeapon) 
    {
        base.AddToWeapon(baseWeapon);
        // The bonus is applied only while ClearLevel is still 0, so a skill that already has a
        // ClearLevel never adds range twice; at game level 3, ClearLevel becomes 5.
        if (ClearLevel == 0)
        {
            ClearLevel = GameData.GetGameLevel() + 2;
            Weapon.UpdateAttackRange(_power);
        }
    }

    public override void ClearSkill()
    {
        // Removes exactly the amount added in AddToWeapon, so _power must not change while the
        // skill is attached.
        Weapon.UpdateAttackRange(-_power);
        base.ClearSkill();
    }


    /// <summary>
    /// This only rejects null weapons and those at or above AttackRangeLimit; the bonus is not
    /// capped, so range can end above the limit.
    /// </summary>
    public override bool SkillCheck(BaseWeapon weapon) {
        // 判空
        if (weapon == null) {
            return false;
        }

        // 检测攻击范围,达到上限不附加
        if (weapon.AttackRange >= weapon.AttackRangeLimit) {
            return false;
        }

        return true;
    }
    
    public override string GetSkillDescription()
    {
        // The number is appended directly, e.g. power 2 gives the description followed by "2".
        return SkillDescription + _power;
    }

}
