/*
 * Popup that shows a weapon node with its stats as text rows. InitPage has to run before the page
 * enters the tree, because _Ready passes _weapon straight to UpdateWeaponInfo. InitPage also
 * parents the weapon under _centerContainer, so the weapon is freed along with the page. The back
 * button or a "click" action on the panel closes it.
 */
using Godot;
using Empty.preform.weapon;

namespace Empty.preform.ui.unlock_weapon;

public partial class UnlockWeapon : CanvasLayer
{
  /// <summary>
  /// 武器说明元素
  /// </summary>
  [Export]
  VBoxContainer _weaponInfo;
  BaseWeapon _weapon;
  [Export]
  CenterContainer _centerContainer;
  public override void _Ready()
  {
    base._Ready();
    UpdateWeaponInfo(_weapon);
  }

  /// <summary>
  /// 当关闭按钮按下时
  /// </summary>
  private void _on_back_pressed()
  {
    QueueFree();
  }
  /// <summary>
  /// 当点击空白处时
  /// </summary>
  /// <param name="event"></param>
  private void _on_panel_2_gui_input(InputEvent @event)
  {
    // Other input on the panel, such as motion, is ignored.
    if (@event.IsActionPressed("click"))
    {
      QueueFree();
    }
  }
  /// <summary>
  /// 初始化
  /// </summary>
  /// <param name="weapon"></param>
  public void InitPage(BaseWeapon weapon)
  {
    _weapon = weapon;
    _centerContainer.AddChild(_weapon);
  }
  /// <summary>
  /// 更新武器信息
  /// </summary>
  /// <param name="weapon"></param>
  public void UpdateWeaponInfo(BaseWeapon weapon)
  {
    // Shrinks the weapon to a fixed 50x50 so it fits the preview container.
    weapon.CustomMinimumSize = new Vector2(50, 50);
    weapon.ChangeSize(new Vector2(50, 50));
    // 攻击力
    AddGridLabel("攻击力", weapon.ShowDamage());

    // 攻击速度
    AddGridLabel("攻击速度", weapon.GetCurrentAttackSpeed(), weapon.AttackSpeedLimit);

    // 攻击距离
    AddGridLabel("攻击距离", weapon.AttackRange, weapon.AttackRangeLimit);

    // 弹夹容量
    AddGridLabel("弹夹容量", weapon.BulletCapacity);

    // Text rows are added only when non-empty. This mirrors how CreateLabel skips zero stats.
    if (!string.IsNullOrEmpty(weapon.Describe))
    {
      Label label = new Label() { Text = "描述: " + weapon.Describe };
      _weaponInfo.AddChild(label);
    }

    if (!string.IsNullOrEmpty(weapon.StarDescribe))
    {
      Label label = new Label() { Text = "技能: " + weapon.StarDescribe };
      _weaponInfo.AddChild(label);
    }
  }

  /// <summary>
  /// 增加一个属性显示
  /// </summary>
  /// <param name="title">属性名</param>
  /// <param name="value">属性值</param>
  /// <param name="limit">属性区间</param>
  private void AddGridLabel(string title, float value, float limit = 0)
  {
    Label label = CreateLabel(title, value, limit);
    if (label != null)
      _weaponInfo.AddChild(label);
  }

  private Label CreateLabel(string title, float value, float limit = 0)
  {
    // A zero stat gets no row, so a weapon with BulletCapacity 0 shows no capacity line.
    if (value == 0) return null;
    Label label = new Label();
    // The "0" format rounds to a whole number. For example, value 12.6 with limit 20 gives "title:
    // 13 / 20".
    string text = $"{title}: {value:0}";
    // A limit of 0, the default, means the stat has no range suffix.
    if (limit != 0)
    {
      text += $" / {limit:0}";
    }

    label.Text = text;
    return label;
  }
}
