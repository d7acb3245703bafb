/*
 * Adds one to a chosen weapon's attack speed, refuses weapons already at their limit, and is used
 * up once applied.
 */
using Godot;
using Empty.preform.weapon;

namespace Empty.preform.player_skill.skills.skill_green_gem;
/// <summary>
/// 绿宝石:被选中的武器攻速+1
/// </summary>
[GlobalClass]
public partial class SkillGreenGem : BaseSkill
{
    public override string SkillName { get; set; } = "绿宝石";
    protected override string SkillDescription { get; set; } = "指定武器攻速+1";
    protected override int SkillMoneyCost { get; set; } = 10;
    public override SkillType SkillUseType { get; set; } = SkillType.Move;
    public override int AppearLevel { get; set; } = 1;
    public override int Weight { get; set; } = 10;

    public override void _Ready()
    {
        base._Ready();
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/green_gem.png");
    }
    protected override void AddToWeapon(BaseWeapon baseWeapon)
    {
        baseWeapon.UpdateAttackSpeed(1);
        // Freeing the node right after the upgrade makes the gem single use.
        QueueFree();
    }
    public override bool SkillCheck(BaseWeapon weapon)
    {
        if (weapon == null) {
            return false;
        }
        // A weapon whose current speed equals or exceeds AttackSpeedLimit is refused, so a weapon
        // at 4 with a limit of 4 cannot take the gem.
        if(weapon.GetCurrentAttackSpeed()>=weapon.AttackSpeedLimit) {
            return false;
        }
        return true;
    }
}
