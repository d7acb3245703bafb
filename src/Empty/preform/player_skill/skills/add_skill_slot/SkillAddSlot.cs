/*
 * A skill that adds one skill slot through GameData when used. On success it plays a sound and
 * reports success. When no slot can be added, it shows a full-slots tip and reports failure.
 */
using Empty.preform.audio_play;
using Godot;

namespace Empty.preform.player_skill.skills.add_skill_slot;

public partial class SkillAddSlot : BaseSkill
{
    
    public override string SkillName { get; set; } = "扩容";
    protected override string SkillDescription { get;set; } = "技能槽增加1个";
    protected override int SkillMoneyCost { get; set; } = 200;
    public override int Weight { get; set; } = 10;
    public override int AppearLevel { get; set; } = 7;

    protected override bool SkillUse()
    {
        if (GameData.AddSkillCount())
        {
            // The sound plays only when a slot was actually added.
            AudioPlayNode.PlayAudio(GameData,"res://assets/audio/skill/slot_add.mp3");
            return true;
        }
        GameData.ShowTips("技能槽已满！");
        return false;
        
    }
}
