/*
 * A one-shot weapon skill that adds a critical damage amount to a chosen weapon. The amount comes
 * from the exported _power, or from MathUtil.SelectByWeight over _powerDict in _Ready when _power
 * is 0.
 */
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.player_skill.skills.skill_critical_damage;

public partial class SkillCriticalDamage : BaseSkill
{
    [Export] private int _power;
    private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
        {2, 5000},
        {3, 2500},
        {5, 1000},
    };
    public override string SkillName { get; set; } = "狂热";
    protected override string SkillDescription { get; set; }
    protected override int SkillMoneyCost { get; set; } = 30;
    public override int Weight { get; set; } = 10;
    public override int AppearLevel { get; set; } = 7;
    public override SkillType SkillUseType { get; set; } = SkillType.Move;


    public override void _Ready()
    {
        base._Ready();
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/1040.png");
        if (_power != 0) return;
        _power = (int)MathUtil.SelectByWeight(_powerDict);
    }

    public override bool SkillCheck(BaseWeapon weapon)
    {
        //武器基础伤害为0则跳过
        if (weapon.Damage == 0)
        {
            return false;
        }

        return true;
    }

    protected override void AddToWeapon(BaseWeapon baseWeapon)
    {
        // Weapon info is hidden before the stat changes, and the node then frees itself so the
        // skill applies only once.
        WeaponNode.HideWeaponInfo();
        //更新武器暴击伤害
        baseWeapon.UpdateCriticalDamage(_power);
        QueueFree();
    }

    public override string GetSkillDescription()
    {
        // The power is appended to the text; for example, power 3 ends the description with 3.
        return SkillDescription + _power;
    }
}
