/*
 * Builds a skill shop overlay. On ready it asks SkillUtil for weighted random skills, sized by the
 * shop count and the current level, and adds one SkillIcon per skill to the container. It then
 * listens for each icon's SkillUse signal. A successful use saves weapon level data, advances the
 * level, resumes play and frees the overlay; skipping does the same without saving.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Godot;
using Empty.preform.player_skill.skill_icon;
using Empty.preform.player_skill.util;

namespace Empty.preform.player_skill;

public partial class PlayerSkill : CanvasLayer
{
    // 获取节点
    private GlobalGameData _gameData;
    private GlobalWeaponNode _weaponNode;
    private PackedScene _skillScene = GD.Load<PackedScene>("res://preform/player_skill/skill_icon/SkillIcon.tscn");
    [Export] private HBoxContainer _skillContainer;

    public override void _Ready()
    {
        _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        _weaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
        var skillList = SkillUtil.GetRandomSkill(_gameData.SkillShopCount, _gameData.GetGameLevel());
        // The same SkillShopCount is passed to GetRandomSkill, so the index stays within
        // skillList.
        for (var i = 0; i < _gameData.SkillShopCount; i++)
        {
            var skill = _skillScene.Instantiate<SkillIcon>();
            // The icon is added to the tree before InitSkillIcon, so its _Ready has already
            // fetched the global nodes.
            _skillContainer.AddChild(skill);
            skill.InitSkillIcon(skillList[i]);
            skill.Connect(SkillIcon.SignalName.SkillUse, Callable.From(() =>
            {
                GD.Print("技能使用成功,继续游戏");
                _weaponNode.SaveLevelData();
                _gameData.SetGameLevel(_gameData.GetGameLevel() + 1);
                _gameData.SetGaming(true);
                this.QueueFree();
            }));
        }
    }

    private void _on_skip_pressed()
    {
        // QueueFree only defers deletion to the end of the frame, so the lines below still run on
        // a live node.
        this.QueueFree();
        _gameData.SetGameLevel(_gameData.GetGameLevel() + 1);
        _gameData.SetGaming(true);
    }
}
