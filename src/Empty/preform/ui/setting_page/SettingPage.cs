/*
 * Settings overlay that loads three user-setting flags from the GlobalGameData node, shows them on
 * three SwitchButtons and writes the switch states back on save. _Ready resolves _globalGameData,
 * which every handler below relies on. Save and close both free the layer, but only save stores
 * the flags.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.ui.util.switch_button;
using Empty.vo;
using Godot;

namespace Empty.preform.ui.setting_page;

public partial class SettingPage : CanvasLayer
{
  [Export] SwitchButton _bgMusic;
  [Export] SwitchButton _soundEffect;
  [Export] SwitchButton _vibrate;
  GlobalGameData _globalGameData;

  public override void _Ready()
  {
    base._Ready();
    _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
    // The returned dictionary is indexed by the same three keys and each value is read as a bool.
    var data = _globalGameData.LoadUserData(UserSettingData.BgMusic,
      UserSettingData.SoundEffect, UserSettingData.Vibrate);
    // Godot readies children before their parent, so each SwitchButton has already cached its
    // textures when InitSwitch sets the regions.
    _bgMusic.InitSwitch(data[UserSettingData.BgMusic].AsBool());
    _soundEffect.InitSwitch(data[UserSettingData.SoundEffect].AsBool());
    _vibrate.InitSwitch(data[UserSettingData.Vibrate].AsBool());
  }

  /// <summary>
  /// 当保存按钮按下
  /// </summary>
  private void _on_save_pressed()
  {
    // This uses the same keys that _Ready loads, so a save followed by a reload gives back the
    // switch states.
    var data = new Godot.Collections.Dictionary<UserSettingData, Variant>{
      {UserSettingData.BgMusic, _bgMusic.IsOn()},
      {UserSettingData.SoundEffect, _soundEffect.IsOn()},
      {UserSettingData.Vibrate, _vibrate.IsOn()}};

    _globalGameData.SaveUserSetting(data);
    QueueFree();
  }

  /// <summary>
  /// 当关闭按钮按下
  /// </summary>
  private void _on_close_pressed()
  {
    QueueFree();
  }

  private void _on_tap_tap_pressed()
  {
    // On other platforms this button does nothing.
    if (OS.GetName() == "Android")
    {
      GodotTapTap.Instance.AntiExti();
      // The config is read, changed and passed back whole, so other entries are kept.
      var configFile = _globalGameData.GetConfigData();
      configFile.SetValue("TapTap", "AntiAddiction", false);
      _globalGameData.SetConfigData(configFile);
    }
  }
}
