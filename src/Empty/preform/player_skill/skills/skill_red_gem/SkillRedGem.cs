/*
 * Permanent +1 damage skill that is consumed on use: attaching it raises the weapon's damage and
 * frees the skill node at once.
 */
using Godot;
using Empty.preform.weapon;

namespace Empty.preform.player_skill.skills.skill_red_gem;

public partial class SkillRedGem : BaseSkill 
{

    public override string SkillName { get; set; } = "红宝石";
    
    protected override string SkillDescription { get; set; } = "指定武器攻击+1";

    protected override int SkillMoneyCost { get; set; } = 20;

    public override int AppearLevel { get; set; } = 1;
    
    public override int Weight { get; set; } = 10;

    public override SkillType SkillUseType { get; set; } = SkillType.Move;
    
    // Called when the node enters the scene tree for the first time.
    public override void _Ready() {
        base._Ready();
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/red_gem.png");
    }

    protected override void AddToWeapon(BaseWeapon baseWeapon)
    {
        // base.AddToWeapon is not called, so no weapon or ClearLevel is kept and nothing is undone
        // later.
        baseWeapon.UpdateDamage(1);
        base.QueueFree();
    }

    public override bool SkillCheck(BaseWeapon weapon)
    {
        if (weapon == null)
        {
            return false;
        }
        
        // Weapons with zero or negative damage are refused, as are null weapons.
        if (weapon.Damage > 0)
        {
            return true;
        }

        return false;
    }
}
