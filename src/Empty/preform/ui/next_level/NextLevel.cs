/*
 * Runs once a level is finished and offers the next level or a return home. _Ready adds the level
 * reward to the coins, turns the gaming flag off, clears bullets and saves weapon level data. It
 * then adds the level coin sum to the user total, checks weapon unlocks with the flag true, saves
 * and signals the weapon node. The next-level button replaces this layer with a PlayerSkill node.
 */
using Godot;
using Empty.preform.global_node.bullet_node;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.player_skill;
using Empty.preform.ui.util;
using Empty.scene.util;

namespace Empty.preform.ui.next_level
{
    public partial class NextLevel : CanvasLayer
    {
        PackedScene _skillScene = GD.Load<PackedScene>("res://preform/player_skill/PlayerSkill.tscn");
        GlobalGameData _globalGameData;
        GlobalBulletNode _globalBulletNode;
        GlobalWeaponNode _globalWeaponNode;
        SceneManager _sceneManager;
        
        public override void _Ready()
        {
            base._Ready();
            _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
            _globalBulletNode = GetNode<GlobalBulletNode>("/root/GlobalBulletNode");
            _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
            _sceneManager = GetNode<SceneManager>("/root/SceneManager");
            
            _globalGameData.UpdateCoin(_globalGameData.LevelRewards);
            _globalGameData.SetGaming(false);
            _globalBulletNode.ClearBullets();
            
            _globalWeaponNode.SaveLevelData();
            
            _globalGameData.GetUserData().UpdateCoinSum(_globalGameData.GetCoinLevelSum());
            GameLevelFinishUtil.CheckWeaponUnlock(_globalGameData, _globalWeaponNode, true);
            _globalGameData.SaveUserData();
            
            _globalWeaponNode.EmitSignalClear();
        }
        
        private void NextLevelButtonPressed()
        {
            // QueueFree only marks the node for deletion at the end of the frame, so the next line
            // still runs and can use the cached fields.
            QueueFree();
            // The skill node is parented to the GlobalGameData autoload rather than to this layer,
            // so it survives this layer being freed.
            _globalGameData.AddChild(_skillScene.Instantiate<PlayerSkill>());
        }

        private void _on_home_pressed()
        {
            _globalGameData.EmitSignalGameClearSend();
            _sceneManager.ChangeScene("res://scene/start_page/StartPage.tscn");
            QueueFree();
        }
    }
}
