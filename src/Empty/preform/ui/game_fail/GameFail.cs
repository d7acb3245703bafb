/*
 * Shows the results layer for a failed run. On entering the tree it looks up three autoload nodes
 * by root path and copies the level, kill count and coin totals into the exported labels. It then
 * saves user data, adds the level coin sum to the user total, checks weapon unlocks with the flag
 * false, saves again and signals the weapon node. The home button is the only way out: it loads
 * the start page and frees this layer.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.ui.util;
using Empty.scene.util;

namespace Empty.preform.ui.game_fail
{
    public partial class GameFail : CanvasLayer
    {
        [Export] Label _level;
        [Export] Label _killCount;
        [Export] Label _coin;
        
        GlobalGameData _gameData;
        GlobalWeaponNode _globalWeaponNode;
        SceneManager _sceneManager;
        
        public override void _Ready()
        {
            base._Ready();
            _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
            _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
            _sceneManager = GetNode<SceneManager>("/root/SceneManager");
            // The labels are filled before ClearGameData runs, so they keep the values read before
            // that call.
            _level.Text = _gameData.GetGameLevel().ToString();
            _killCount.Text = _gameData.GetKillCount().ToString();
            _coin.Text = _gameData.GetCoinSum().ToString();
            _gameData.ClearGameData();
            _gameData.SaveUserData();
            
            _gameData.GetUserData().UpdateCoinSum(_gameData.GetCoinLevelSum());
            GameLevelFinishUtil.CheckWeaponUnlock(_gameData, _globalWeaponNode, false);
            _gameData.SaveUserData();
            _globalWeaponNode.EmitSignalClear();
        }

        private void _on_home_pressed()
        {
            _sceneManager.ChangeScene("res://scene/start_page/StartPage.tscn");
            _gameData.EmitSignalGameClearSend();
            QueueFree();
        }
    }
}
