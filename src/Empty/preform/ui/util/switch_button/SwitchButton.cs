/*
 * Two-state toggle that draws from a sprite sheet of 16x16 cells by moving AtlasTexture regions.
 * The top row is on and the bottom row is off; the left column is normal and the right column is
 * pressed. A press plays feedback, flips the state, redraws and emits OnSwitch. InitSwitch sets
 * the state silently, and IsOn reads it.
 */
using Empty.preform.util;
using Godot;

namespace Empty.preform.ui.util.switch_button;

public partial class SwitchButton : TextureButton
{

  private AtlasTexture _normalTexture;
  private AtlasTexture _pressedTexture;
  [Export]
  bool _isOn;
  [Export]
  AudioStreamPlayer2D _audio;

  [Signal]
  public delegate void OnSwitchEventHandler();

  public override void _Ready()
  {
    base._Ready();
    // Both textures must be AtlasTexture resources, because the as casts give null otherwise and
    // the region writes need them.
    _normalTexture = GetTextureNormal() as AtlasTexture;
    _pressedTexture = GetTexturePressed() as AtlasTexture;
    if (_isOn)
    {
      _normalTexture.Region = new Rect2(0, 0, 16, 16);
      _pressedTexture.Region = new Rect2(16, 0, 16, 16);
    }
    else
    {
      _normalTexture.Region = new Rect2(0, 16, 16, 16);
      _pressedTexture.Region = new Rect2(16, 16, 16, 16);
    }
  }

  /// <summary>
  /// 初始化开关状态
  /// </summary>
  /// <param name="isOn">状态</param>

  public void InitSwitch(bool isOn)
  {
    _isOn = isOn;
    // This needs _Ready to have cached the textures first.
    change_state();
  }

  /// <summary>
  /// 当按钮按下时
  /// </summary>
  private void _on_pressed()
  {
    VibrateUtil.VibrateHandheld(100, 0.4f);
    _audio.Play();
    // Flipping after the feedback keeps the sound and vibration on every press, whichever way it
    // toggles.
    _isOn = !_isOn;
    change_state();

    // The signal fires only on user presses, never from InitSwitch.
    EmitSignal(SignalName.OnSwitch);
  }

  /// <summary>
  /// 更改状态为当前状态
  /// </summary>
  private void change_state()
  {
    // When on, normal uses (0,0) and pressed uses (16,0). When off, they use (0,16) and (16,16).
    if (_isOn)
    {
      _normalTexture.Region = new Rect2(0, 0, 16, 16);
      _pressedTexture.Region = new Rect2(16, 0, 16, 16);
    }
    else
    {
      _normalTexture.Region = new Rect2(0, 16, 16, 16);
      _pressedTexture.Region = new Rect2(16, 16, 16, 16);
    }

  }

  /// <summary>
  /// 获取当前是否开启
  /// </summary>
  /// <returns></returns>
  public bool IsOn()
  {
    return _isOn;
  }
}
