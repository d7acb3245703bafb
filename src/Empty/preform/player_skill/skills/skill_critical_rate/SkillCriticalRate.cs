/*
 * Raises a weapon's critical hit rate by a rolled bonus. _Ready picks the bonus unless one was
 * exported, SkillCheck decides which weapons qualify, and AddToWeapon applies the bonus and frees
 * the node.
 */
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;
using Godot.Collections;

namespace Empty.preform.player_skill.skills.skill_critical_rate;
[GlobalClass]
public partial class SkillCriticalRate : BaseSkill
{
    public override string SkillName { get; set; }
    protected override string SkillDescription { get; set; }
    protected override int SkillMoneyCost { get; set; }
    public override int Weight { get; set; }
    public override int AppearLevel { get; set; }
    public override SkillType SkillUseType { get; set; }
    [Export]
    private int _power;
    private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
        {5, 5000},
        {10, 2500},
        {15, 1000},
    };

    public override void _Ready()
    {
        base._Ready();
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/5010.png");
        // Zero means nothing was exported, so one of the keys 5, 10 or 15 is drawn from _powerDict
        // by MathUtil.SelectByWeight.
        if (_power == 0) {
            _power = (int) MathUtil.SelectByWeight(_powerDict)  ;
        }
    }
    public override bool SkillCheck(BaseWeapon weapon)
    {
        // Weapons with zero damage or a rate of 90 or more are refused, while a rate of 89 still
        // qualifies.
        if (weapon.Damage == 0||weapon.CriticalHitRate >= 90) {
            return false;
        }
        return true;
    }

    protected override void AddToWeapon(BaseWeapon baseWeapon)
    {
        WeaponNode.HideWeaponInfo();
        baseWeapon.UpdateCriticalHitRate((int) _power);

        QueueFree();
    }
    public override string GetSkillDescription()
    {
        // Shows the rolled bonus, for example the description followed by 10.
        return SkillDescription+_power.ToString();
    }
}
