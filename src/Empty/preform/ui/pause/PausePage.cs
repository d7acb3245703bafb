/*
 * Pauses play while this layer is open by setting Engine.TimeScale to 0 and turning the gaming
 * flag off, and resume undoes both. Quitting takes two steps: the quit button only shows the
 * exported confirmation panel. That panel's sure button restores the time scale, emits the clear
 * signal and loads the start page, while cancel hides the panel again.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.ui.setting_page;
using Empty.scene.util;

namespace Empty.preform.ui.pause
{
    public partial class PausePage : CanvasLayer
    {
        [Export] private Panel _confirmBox = null;

        PackedScene _settingScene = GD.Load<PackedScene>("res://preform/ui/setting_page/SettingPage.tscn");
        
        private GlobalGameData _gameData;
        private GlobalWeaponNode _globalWeaponNode;
        private SceneManager _sceneManager;
        
        public override void _Ready()
        {
            base._Ready();
            Engine.TimeScale = 0;
            _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
            _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
            _sceneManager = GetNode<SceneManager>("/root/SceneManager");
            _gameData.SetGaming(false);
            _globalWeaponNode.EmitSignalClear();
        }

        private void _on_button_pressed()
        {
            Engine.TimeScale = 1;
            QueueFree();
            _gameData.SetGaming(true);
        }
        
        private void _on_quit_pressed()
        {
            _confirmBox.Show();
        }
        
        private void _on_sure_pressed()
        {
            // Time scale is a global engine setting, so it must return to 1 before leaving, or the
            // start page would run with scaled time stopped.
            Engine.TimeScale = 1;
            _gameData.EmitSignalGameClearSend();
            _sceneManager.ChangeScene("res://scene/start_page/StartPage.tscn");
            QueueFree();
        }
        
        private void _on_cancel_pressed()
        {
            _confirmBox.Hide();
        }
        
        private void _on_setting_pressed()
        {
            SettingPage settingPage = _settingScene.Instantiate<SettingPage>();
            // Added as a sibling rather than a child, so freeing this page does not also free the
            // setting page.
            GetParent().AddChild(settingPage);
        }
    }
}
