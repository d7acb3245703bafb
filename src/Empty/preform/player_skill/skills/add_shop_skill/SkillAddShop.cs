/*
 * A skill that raises the shop's skill count through GameData when used. It reports success when
 * the count was raised, otherwise it shows a full-shop tip and reports failure.
 */
using Godot;

namespace Empty.preform.player_skill.skills.add_shop_skill;



public partial class SkillAddShop : BaseSkill
{
    
    public override string SkillName { get; set; } = "百货";
    protected override string SkillDescription { get; set; } = "商店中售卖技能+1";
    protected override int SkillMoneyCost { get; set; } = 10;
    public override int Weight { get; set; } = 10;
    public override int AppearLevel { get; set; } = 3;

    protected override bool SkillUse()
    {
        if (GameData.AddSkillShopCount())
        {
            return true;
        }
        GameData.ShowTips("商店技能已满");
        return false;
    }
}
