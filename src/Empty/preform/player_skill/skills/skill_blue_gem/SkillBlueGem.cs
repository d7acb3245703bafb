/*
 * A one-shot skill that raises a chosen weapon's attack range. SkillCheck accepts a weapon only
 * while its range is below its limit, and AddToWeapon applies the increase and then frees the
 * node.
 */
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.player_skill.skills.skill_blue_gem;

public partial class SkillBlueGem : BaseSkill
{
    public override string SkillName { get; set; } = "蓝宝石";
    protected override string SkillDescription { get; set; } = "指定武器攻击范围+2";
    protected override int SkillMoneyCost { get; set; } = 20;
    public override int AppearLevel { get; set; } = 1;
    public override int Weight { get; set; } = 10;
    public override SkillType SkillUseType { get; set; } = SkillType.Move;


    public override void _Ready()
    {
        base._Ready();
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/blue_gem.png");
    }

    protected override void AddToWeapon(BaseWeapon baseWeapon)
    {
        baseWeapon.UpdateAttackRange(2);
        QueueFree();
    }


    public override bool SkillCheck(BaseWeapon? weapon)
    {
        // A missing weapon means the skill cannot be applied.
        if (weapon == null)
        {
            return false;
        }

        // Weapons already at or past their cap are rejected; for example, range 5 with limit 5
        // returns false.
        if (weapon.AttackRange >= weapon.AttackRangeLimit)
        {
            return false;
        }
        return true;
    }


}
