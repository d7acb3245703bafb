/*
 * Drives the start menu. On ready it fetches the GlobalGameData, GlobalWeaponNode and SceneManager
 * autoloads by root path, and on Android it subscribes to the anti-addiction callback. Start goes
 * to level select only when QuickCheck passes at once. Otherwise a later callback with code 500
 * does the same switch and stores the pass in config, so later checks return true directly.
 * Continue restores saved game and weapon state before loading gameplay.
 */
using System.Linq;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.ui.setting_page;
using Empty.scene.util;
using Godot;

namespace Empty.scene.start_page;

public partial class StartPage : Control
{
    private GlobalGameData _gameData;
    private GlobalWeaponNode _globalWeaponNode;
    private SceneManager _sceneManager;
    private PackedScene _settingScene = GD.Load<PackedScene>("res://preform/ui/setting_page/SettingPage.tscn");

    public override void _Ready()
    {
        base._Ready();
        _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
        _sceneManager = GetNode<SceneManager>("/root/SceneManager");
        if (OS.GetName() == "Android")
        {
            // The callback is subscribed only on Android, because QuickCheck only calls the SDK
            // there.
            GodotTapTap.Instance.OnAntiAddictionCallack += AntCallBack;
        }
    }

    private void _on_start_pressed()
    {
        if (TapTapUtil.QuickCheck(_gameData))
        {
            _gameData.IsContinue = false;
            _sceneManager.ChangeScene("res://scene/select_level/SelectLevel.tscn");
        }
    }

    private void _on_setting_pressed()
    {
        var obj = _settingScene.Instantiate<SettingPage>();
        AddChild(obj);
    }

    private void _on_continue_pressed()
    {
        var data = _gameData.LoadGameData();
        // A missing save, or one flagged IsClean, leaves the player on this page with no message.
        if (data is null || data.IsClean)
        {
            return;
        }

        _gameData.InitGameData(data);
        _globalWeaponNode.UseAllWeapons = data.UseAllWeapons;
        _globalWeaponNode.SetCurrentWeapon(data.CurrentWeapon);
        _sceneManager.ChangeScene("res://scene/game/GamePlay.tscn");
    }

    private void AntCallBack(int code)
    {
        if (code == 500) // 实名认证通过
        {
            _gameData.IsContinue = false;
            _sceneManager.ChangeScene("res://scene/select_level/SelectLevel.tscn");
            // 并且记录现在已经取得过游玩资格了
            var configData = _gameData.GetConfigData();
            configData.SetValue("TapTap", "AntiAddiction", true);
            _gameData.SetConfigData(configData);
        }
        else if (!new int[] { 1000, 1001, 9002 }
                 .Contains(code))
        {
            // Codes 1000, 1001 and 9002 are ignored silently, and any other code besides 500 shows
            // this tip.
            _gameData.ShowTips("无法游戏，请先通过防成谜验证");
        }
    }
}
