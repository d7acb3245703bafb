using Godot;
using Empty.preform.player_skill;
using System.Runtime.CompilerServices;
using Empty.preform.util;
using System.Collections.Generic;
using Empty.preform.weapon;

namespace Empty.preform.player_skill.skills.skill_reward;

public partial class SkillReward : BaseSkill {

    public override string SkillName { get; set; } = "金钱堆";
    
    protected override string SkillDescription { get; set; } = "前往下一关时额外获得";
    
    [Export]
    private int _power;

    /// <summary>
    /// Keys are two-element int arrays while the value is the selection weight; weights
    /// 800/500/200/100 sum to 1600, so the first entry is picked half the time.
    /// </summary>
    private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
        {new int[] {20, 50}, 800},
        {new int[] {30, 80}, 500},
        {new int[] {40, 110}, 200},
        {new int[] {50, 140}, 100},
    };
    
    protected override int SkillMoneyCost { get; set; } = 30;
    
    public override int Weight { get; set; } = 100;
    
    public override int AppearLevel { get; set; } = 4;

    // Called when the node enters the scene tree for the first time.
    public override void _Ready() {
        base._Ready();
        // Rolled on every _Ready, overwriting any exported _power, so the amount shown in the
        // description is fixed once the node enters the tree.
        // The chosen key is a low and a high amount; the reward is drawn between them.
        var range = MathUtil.SelectByWeight(_powerDict).AsInt32Array();
        _power = GD.RandRange(range[0], range[1]);
    }

    protected override bool SkillUse() {
        GameData.UpdateLevelRewards(_power);
        return true;
    }

    public override string GetSkillDescription() {
        // The rolled amount is appended directly after the description text, with no separator.
        return SkillDescription + _power;
    }
}
