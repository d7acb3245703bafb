/*
 * Drives one weapon slot on the weapon select page. Init asks the global weapon node for the
 * slot's weapons by tag and marks as unlocked those that also appear in the base or reward
 * weapons. It puts one current weapon in the panel and the others in a pending list that fades in
 * and out. Clicking an entry in the list swaps the current weapon and reports it to the page. A
 * locked weapon is marked by a half-transparent black modulate, and GetCurrentWeapon and
 * GetRandomWeapon later read that colour back as the lock flag.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon;
using Empty.scene.select_weapon_page;
using Godot;
using System.Linq;

namespace Empty.preform.select_page.select_weapon;
/// <summary>
/// 武器选择界面武器标签类
/// </summary>
public partial class SelectWeapon : Control
{
    [Export] Panel _weaponPanel;         // 武器展示界面
    [Export] VBoxContainer _pending;      // 等待武器界面
    [Export] AnimatedSprite2D _sprite;   // 展开动画
    [Export] AudioStreamPlayer2D _openSound;  // 展开音乐

    /// <summary>
    /// Passed to GetWeaponNames and returned unchanged in both result tuples.
    /// </summary>
    int _tag;        // 标识
    BaseWeapon _currentWeapon;       // 当前武器节点
    // 武器展示界面
    SelectWeaponPage _page;
    // 可以激活的武器名
    Godot.Collections.Array<WeaponNames> _weaponNames;
    // 进入当前page可以使用的武器， 本局解锁武器和本地解锁武器
    Godot.Collections.Array<WeaponNames> _canUseWeapons = new();
    // 当前可以使用并且可以在这个界面使用的武器
    Godot.Collections.Array<WeaponNames> _unlockWeapons = new();
    /// <summary>
    /// Instanced in GetRandomWeapon to cover the panel while the picked weapon stays hidden.
    /// </summary>
    PackedScene _unKnowScene = GD.Load<PackedScene>("res://preform/object/unknow/UnKnowTag.tscn");


    private GlobalWeaponNode _globalWeaponNode;
    private GlobalGameData _globalGameData;

    public override void _Ready()
    {
        base._Ready();
        // Init reads both autoloads, so it must run after this node is ready.
        _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
        _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
    }

    #region 关闭菜单页面
    // 关闭选择武器菜单
    private void OnMaskClick(Node node)
    {
        // When a slot opens it emits MaskClick with itself (see _on_panel_gui_input). A receiver
        // whose argument is a different node closes its list and hides its sprite, while the slot
        // that sent the signal stays open.
        if (node != this)
        {
            HidePending();
            _sprite.Hide();
        }

    }
    private void OnMaskClick()
    {
        HidePending();
    }
    #endregion
    /// <summary>
    /// 初始化武器标签
    /// </summary>
    /// <param name="tag">标识</param>
    /// <param name="page">所在page</param>
    public void Init(int tag, SelectWeaponPage page, BaseWeapon currentWeapon = null)
    {
        _page = page;
        // The handler is attached before the empty check, so a slot without weapons still reacts
        // to mask clicks.
        page.MaskClick += OnMaskClick;
        _tag = tag;
        _weaponNames = _globalWeaponNode.GetWeaponNames(tag);
        if (_weaponNames.Count == 0)
        {
            // An empty slot returns here with _currentWeapon left null, and _on_panel_gui_input
            // tests for that.
            return;
        }
        _canUseWeapons.AddRange(_globalGameData.BaseWeapons);
        _canUseWeapons.AddRange(_globalGameData.GetRewardWeapons());
        // The order of _weaponNames is kept, so index 0 is the first unlocked weapon in slot
        // order. If none is unlocked, the slot's first weapon is shown dimmed as locked.
        _unlockWeapons = new Godot.Collections.Array<WeaponNames>(_weaponNames.Intersect(_canUseWeapons).ToArray());
        var firstWeapon = _unlockWeapons.Count > 0 ? _unlockWeapons[0] : _weaponNames[0];
        _currentWeapon = _globalWeaponNode.GetWeaponNode(firstWeapon);
        _weaponPanel.CustomMinimumSize = new Vector2(50, 50);
        _weaponPanel.AddChild(_currentWeapon);
        if (!IsUnLock(firstWeapon))
        {
            // This exact colour is the lock marker that GetCurrentWeapon and GetRandomWeapon
            // compare against.
            _currentWeapon.GetSprite().Modulate = new Color(0, 0, 0, 0.5f);
        }
        foreach (var wn in _weaponNames)
        {
            var weapon = _globalWeaponNode.GetWeaponNode(wn);
            weapon.CustomMinimumSize = new Vector2(50, 50);
            _pending.AddChild(weapon);
            if (!_unlockWeapons.Contains(wn))
            {
                weapon.GetSprite().Modulate = new Color(0, 0, 0, 0.5f);
            }
            // Each lambda captures its own wn. Lock state is checked against _unlockWeapons when
            // the click happens, so it picks up changes made by UpdatePending.
            weapon.Connect(SignalName.GuiInput, Callable.From(delegate (InputEvent @event)
            {
                if (@event.IsActionPressed("click"))
                {
                    UpdateCurrentWeapon(wn, IsUnLock(wn));
                }
            }));
        }
        // Hides the list entry that matches the panel weapon, so the list offers only
        // alternatives.
        RefreshPending(firstWeapon);
    }

    private bool IsUnLock(WeaponNames name)
    {
        return _unlockWeapons.Contains(name);
    }

    private void UpdateCurrentWeapon(WeaponNames name, bool unlock = true)
    {
        // The old node is freed at the end of the frame, and a new node is fetched for the panel.
        _currentWeapon.QueueFree();
        _currentWeapon = _globalWeaponNode.GetWeaponNode(name);
        _weaponPanel.AddChild(_currentWeapon);
        if (!unlock)
        {
            _currentWeapon.GetSprite().Modulate = new Color(0, 0, 0, 0.5f);
        }
        RefreshPending(name);
        HidePending();
        _page.UpdateWeaponInfo(_currentWeapon, unlock);
        _sprite.Show();
    }

    public void UpdatePending(WeaponNames weaponName)
    {
        // Rebuilds both sets from the current base and reward weapons. Only the list entry named
        // weaponName is reset to white; the panel weapon keeps its modulate.
        _canUseWeapons.Clear();
        _canUseWeapons.AddRange(_globalGameData.BaseWeapons);
        _canUseWeapons.AddRange(_globalGameData.GetRewardWeapons());
        _unlockWeapons = new Godot.Collections.Array<WeaponNames>(_weaponNames.Intersect(_canUseWeapons).ToArray());
        foreach (var node in _pending.GetChildren())
        {
            if (node is BaseWeapon weapon)
            {
                if (weaponName == weapon.WeaponName)
                {
                    weapon.GetSprite().Modulate = Godot.Colors.White;
                }
            }
        }
    }

    // 刷新pending
    private void RefreshPending(WeaponNames weaponName)
    {
        // Example: for a slot with A, B and C where B is current, A and C are shown and B is
        // hidden.
        foreach (var node in _pending.GetChildren())
        {
            if (node is BaseWeapon weapon)
            {
                if (weapon.WeaponName == weaponName)
                {
                    weapon.Hide();
                }
                else
                {
                    weapon.Show();
                }
            }
        }
    }

    // 点击展开
    private void _on_panel_gui_input(InputEvent @event)
    {
        // A slot without weapons has no current weapon to open or show.
        if (@event.IsActionPressed("click") && _currentWeapon != null)
        {
            if (_pending.Visible)
            {
                HidePending();
            }
            else
            {
                _openSound.Play();
                ShowPending();
                // Emitting with this lets the other slots close their lists through OnMaskClick.
                _page.EmitSignal(SelectWeaponPage.SignalName.MaskClick, this);
            }
            _page.UpdateWeaponInfo(_currentWeapon, IsUnLock(_currentWeapon.WeaponName));
            _sprite.Show();
        }
    }


    private void HidePending()
    {
        Tween tween = CreateTween();
        // Fades from opaque to transparent over 0.3 s. The node is hidden only once the tween
        // finishes, so the fade stays visible.
        tween.TweenProperty(_pending, "modulate", new Color(Colors.White, 0), 0.3).From(new Color(Colors.White, 1));
        tween.Finished += () => _pending.Hide();
    }

    private void ShowPending()
    {
        // The list is shown first, otherwise the fade-in would play on a hidden node.
        _pending.Show();
        Tween tween = CreateTween();
        tween.TweenProperty(_pending, "modulate", new Color(Colors.White, 1), 0.3).From(new Color(Colors.White, 0));
    }

    // 获取当前所选武器信息
    public (int, WeaponNames, bool) GetCurrentWeapon()
    {
        // Any modulate other than the lock colour counts as unlocked, including the white set by
        // UpdatePending.
        var isUnlock = _currentWeapon.GetSprite().Modulate != new Color(0, 0, 0, 0.5f);
        return (_tag, _currentWeapon.WeaponName, isUnlock);
    }

    // 获取随机武器信息
    public (int, WeaponNames) GetRandomWeapon()
    {
        Godot.Collections.Array<BaseWeapon> weaponsOption = new();
        foreach (var node in _pending.GetChildren())
        {
            if (node is BaseWeapon weapon)
            {
                // Dimmed (locked) entries are left out of the random pick.
                if (weapon.GetSprite().Modulate == new Color(0, 0, 0, 0.5f))
                {
                    continue;
                }
                weaponsOption.Add(weapon);
            }
        }
        // The unknown tag covers the panel. The picked weapon then becomes current and is hidden,
        // so the choice stays concealed.
        _weaponPanel.AddChild(_unKnowScene.Instantiate());
        var name = weaponsOption.PickRandom();
        UpdateCurrentWeapon(name.WeaponName);
        _currentWeapon.Hide();
        return (_tag, name.WeaponName);
    }
}
