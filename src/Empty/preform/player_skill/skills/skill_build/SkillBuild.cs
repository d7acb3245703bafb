/*
 * Raises the max health of the current map's base build by 30 and reports whether the skill could
 * be used.
 */
using Empty.preform.audio_play;
using Godot;

namespace Empty.preform.player_skill.skills.skill_build;

public partial class SkillBuild : BaseSkill
{
    public override string SkillName { get; set; } = "修补";
    protected override string SkillDescription { get; set; } = "防御塔血量上限+30";
    protected override int SkillMoneyCost { get; set; } = 10;
    public override int Weight { get; set; } = 10;
    public override int AppearLevel { get; set; } = 5;

    protected override bool SkillUse()
    {
        var gameBaseBuild = GameData.GetCurrentMap().GetGameBaseBuild();

        // If the map has no base build, the skill reports failure before any sound plays or any
        // health changes.
        if (gameBaseBuild is null)
        {
            return false;
        }
        AudioPlayNode.PlayAudio(GameData, "res://assets/audio/skill/skill_build.mp3");
        gameBaseBuild.UpdateMaxHealth(30);
        return true;
    }
}
