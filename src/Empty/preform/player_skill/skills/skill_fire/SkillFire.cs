/*
 * Gives a weapon a fire debuff of a rolled strength. _Ready draws _power from 1, 2 or 3 unless it
 * was exported, SkillCheck asks the weapon about its fire debuff, and AddToWeapon attaches a new
 * one and frees the node.
 */
using Empty.preform.deBuff;
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;
using Godot.Collections;

namespace Empty.preform.player_skill.skills.skill_fire;
[GlobalClass]
public partial class SkillFire : BaseSkill
{
    public override string SkillName { get; set; }
    protected override string SkillDescription { get; set; }
    protected override int SkillMoneyCost { get; set; }
    public override int Weight { get; set; }
    public override int AppearLevel { get; set; }
    public override SkillType SkillUseType { get; set; }
    [Export]
    private int  _power;
    private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
        {1, 5000},
        {2, 2500},
        {3, 1000},
    };
    public override void _Ready()
    {
        base._Ready();
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/3030.png");
        if (_power == 0) {
            _power = (int) MathUtil.SelectByWeight(_powerDict)  ;
        }
    }
    public override bool SkillCheck(BaseWeapon weapon)
    {
        if (weapon.Damage <= 0) {
            return false;
        }
        // The verdict is the bool in the second slot of the tuple that GetDeBuffByName returns for
        // Fire at this _power.
        return weapon.GetDeBuffByName(DeBuffName.Fire,_power).Item2;
    }

    protected override void AddToWeapon(BaseWeapon baseWeapon)
    {
        WeaponNode.HideWeaponInfo();
        // The id joins "skill_fire" with the weapon's Uid, so the same weapon always gets the same
        // id.
        baseWeapon.AddDeDeBuff(new DeBuffVo(DeBuffName.Fire,"skill_fire"+baseWeapon.Uid,3,_power  ,0.3f ));

        QueueFree();
    }

    public override string GetSkillDescription()
    {
        return SkillDescription+_power.ToString();
    }
}
