/*
 * A manually triggered skill that restores health to the current map's base build. The restore
 * amount is drawn once per instance from the weighted table when the node is ready. On activation,
 * it shows a tip and returns if the base is missing or already at full health. Only then does it
 * play a sound, apply the heal and call the base activation.
 */
using System.Collections.Generic;
using Empty.preform.audio_play;
using Empty.preform.build;
using Empty.preform.util;
using Godot;

namespace Empty.preform.player_skill.skills.skill_add_health;

public partial class SkillAddHealth : BaseSkill
{
    /// <summary> 技能增加的值 </summary>
    private int _power;
    /// <summary> _power的随机值 </summary>
    private Godot.Collections.Dictionary<Variant,int> _powerDict = new() {
        {30, 5000},
        {50, 2500},
        {80, 1000},
    };

    public override string SkillName { get; set; } = "治疗术";
    protected override string SkillDescription { get;set; } = "防御塔恢复";
    protected override int SkillMoneyCost { get;set; } = 200;
    public override int AppearLevel { get; set; } = 10;
    public override SkillType SkillUseType { get; set; } = SkillType.Manual;
    public override int Weight { get; set; } = 10;
    
    public override void _Ready()
    {
        base._Ready();
        // 随机一个value
        _power = (int)MathUtil.SelectByWeight(_powerDict);
        // 设置图标 
        Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/1050.png");
    }

    public override void ActivateSkill()
    {
        var gameBaseBuild = GameData.GetCurrentMap().GetGameBaseBuild();
        if (gameBaseBuild == null)
        {
            GameData.ShowTips("未发现基地");
            return;
        }
        if (gameBaseBuild.IsMaxHealth())
        {
            GameData.ShowTips("防御塔已满血");
            return;
        }
        AudioPlayNode.PlayAudio(GameData,"res://assets/audio/skill/skill_health.ogg");
        // The power is passed negated, so a rolled power of 50 calls Hit(-50).
        gameBaseBuild.Hit(-_power);
        base.ActivateSkill();
    }
    
    public override int GetMoneyCost()
    {
        return SkillMoneyCost;
    }
    
    public override string GetSkillDescription()
    {
        // Appends the rolled power to the description, giving for example "防御塔恢复50".
        return SkillDescription + _power;
    }
}
