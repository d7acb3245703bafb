/*
 * Builds the weapon selection screen and passes the chosen weapons to the global weapon node
 * before switching to the gameplay scene. On ready it makes one SelectWeapon slot for each power
 * of two from 2 to 512, and shows the random and use-all buttons once enough weapons are unlocked.
 * The start, random and use-all handlers each set UseAllWeapons, the weapon map and
 * CurrentGameModel. UpdateWeaponInfo rebuilds the info panel and remembers a locked weapon, which
 * the Android reward-ad path can then unlock through AdCallBack.
 */
using Godot;
using System;
using System.Collections.Generic;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.select_page.select_weapon;
using Empty.preform.weapon;
using Empty.scene.util;

namespace Empty.scene.select_weapon_page;

public partial class SelectWeaponPage : Control
{
    [Export] private HBoxContainer _hBoxContainer;
    [Export] private VBoxContainer _weaponInfo;
    [Export] private Button _randomButton;
    [Export] private Button _useAllButton;
    [Export] private Button _adButton;
    private GlobalGameData _globalGameData;
    private GlobalWeaponNode _globalWeaponNode;
    private SceneManager _sceneManager;
    private PackedScene _selectScene = GD.Load<PackedScene>("res://preform/select_page/select_weapon/SelectWeapon.tscn");
    /// <summary>
    /// Only the random handler sets this, so no start handler can run while or after the random
    /// roll plays.
    /// </summary>
    private bool _isReady;
    // 广告奖励给的武器
    private BaseWeapon _rewardWeapon;
    
    
    public override void _Ready()
    {
        base._Ready();
        _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
        _sceneManager = GetNode<SceneManager>("/root/SceneManager");
        // The random button appears only once the unlocked list has at least 18 entries.
        if (_globalGameData.BaseWeapons.Count >= 18)
        {
            _randomButton.Show();
        }
        
        // Use-all appears once the list is at least as long as the number of WeaponNames values.
        if (_globalGameData.BaseWeapons.Count >= Enum.GetValuesAsUnderlyingType(typeof(WeaponNames)).Length)
        {
            _useAllButton.Show();
        }

        // i runs 2, 4, 8 … 512, giving ten slots, each initialised with its value and this page.
        for (int i = 2; i <= 512; i *= 2)
        {
            var weapon = _selectScene.Instantiate<SelectWeapon>();
            _hBoxContainer.AddChild(weapon);
            weapon.Init(i, this, null);
        }
    }
    
    private void _on_start_pressed()
    {
        if (_isReady)
        {
            return;
        }
        var weaponDict = new Godot.Collections.Dictionary<int, WeaponNames>();
        foreach (var child in _hBoxContainer.GetChildren())
        {
            if (child is SelectWeapon selectWeapon)
            {
                var weapon = selectWeapon.GetCurrentWeapon();
                // Item3 false marks a locked weapon; any one locked slot aborts the start with a
                // tip and no scene change.
                if (!weapon.Item3)
                {
                    _globalGameData.ShowTips("请先解锁武器!");
                    return;
                }
                weaponDict.Add(weapon.Item1, weapon.Item2);
            }
        }

        _globalWeaponNode.UseAllWeapons = false;
        _globalWeaponNode.SetCurrentWeapon(weaponDict);
        _sceneManager.ChangeScene("res://scene/game/GamePlay.tscn");
        _globalGameData.CurrentGameModel = GameModel.Normal;
    }

    private void _on_random_pressed()
    {
        if (_isReady)
        {
            return;
        }
        // Set before the tween is built, so presses during the animation return at once.
        _isReady = true;
        var weaponDict = new Godot.Collections.Dictionary<int, WeaponNames>();
        _weaponInfo.Hide();
        var tween = CreateTween();
        foreach (var child in _hBoxContainer.GetChildren())
        {
            if (child is SelectWeapon selectWeapon)
            {
                // Each slot gets a 0.01 s pause and then a callback that rolls its weapon, so
                // slots roll one after another in child order and weaponDict fills only while the
                // tween runs.
                tween.TweenInterval(0.01f);
                tween.TweenCallback(Callable.From(() =>
                {
                    var selectData = selectWeapon.GetRandomWeapon();
                    weaponDict.Add(selectData.Item1, selectData.Item2);
                }));
            }
        }
        tween.TweenInterval(1);
        _globalWeaponNode.UseAllWeapons = false;
        // SetCurrentWeapon must wait for Finished, because weaponDict is still empty when this
        // handler returns.
        tween.Finished += () =>
        {
            _globalWeaponNode.SetCurrentWeapon(weaponDict);
            _sceneManager.ChangeScene("res://scene/game/GamePlay.tscn");
        };
        
        _globalGameData.CurrentGameModel = GameModel.Random;
    }

    private void _on_use_all_pressed()
    {
        if (_isReady)
        {
            return;
        }
        // No weapon map is passed here; the flag alone selects every weapon.
        _globalWeaponNode.UseAllWeapons = true;
        _sceneManager.ChangeScene("res://scene/game/GamePlay.tscn");
        _globalGameData.CurrentGameModel = GameModel.UseAll;
    }

    [Signal]
    public delegate void MaskClickEventHandler(Node select);

    /// <summary>
    /// A click on the mask control emits MaskClick with this page as the argument.
    /// </summary>
    private void _on_mask_control_gui_input(InputEvent @event)
    {
        if (@event.IsActionPressed("click"))
        {
            EmitSignal(SignalName.MaskClick, this);
        }
    }
    
    public void UpdateWeaponInfo(BaseWeapon weapon, bool unlock = true)
    {
        // QueueFree defers removal, so the old labels stay until the frame ends while the new ones
        // are appended after them.
        foreach (var child in _weaponInfo.GetChildren())
        {
            if (child is Label)
            {
                child.QueueFree();
            }
        }
        
        if (!unlock)
        {
            // The locked weapon becomes the target of a later reward ad.
            _rewardWeapon = weapon;
            _weaponInfo.AddChild(new Label
            {
                Text = "该武器未解锁"
            });

            if (weapon.UnlockCondition != null)
            {
                _weaponInfo.AddChild(new Label
                {
                    Text = "解锁条件: " + weapon.UnlockCondition
                });
            }
            return;
        }
        // Clearing the target means an unlocked weapon gives the ad button nothing to show.
        _rewardWeapon = null;
        AddGridLabel("攻击力", weapon.ShowDamage());
        // Shown as current over limit, for example 1.6 and 3 read "攻击速度: 2 / 3".
        AddGridLabel("攻击速度", weapon.GetCurrentAttackSpeed(), weapon.AttackSpeedLimit);
        AddGridLabel("攻击距离", weapon.AttackRange, weapon.AttackRangeLimit);
        AddGridLabel("弹夹容量", weapon.BulletCapacity);

        if (!string.IsNullOrEmpty(weapon.Describe))
        {
            _weaponInfo.AddChild(new Label
            {
                Text = "描述: " + weapon.Describe
            });
        }

        if (!string.IsNullOrEmpty(weapon.StarDescribe))
        {
            _weaponInfo.AddChild(new Label
            {
                Text = "技能: " + weapon.StarDescribe
            });
        }
    }

    private void AddGridLabel(string title, float value, float limit = 0)
    {
        var label = CreateLabel(title, value, limit);
        if (label != null)
        {
            _weaponInfo.AddChild(label);
        }
    }
    
    // 创建一个Label，这个函数用于创建武器信息中的Label
    private Label CreateLabel(string title, float value, float limit = 0)
    {
        // A zero stat yields no label, so that row is simply skipped; the "0" format rounds, so
        // 150.6 prints as 151.
        if (value == 0)
        {
            return null;
        }
        var label = new Label();
        var labelText = title + ": " + value.ToString("0");
        if (limit != 0)
        {
            labelText += " / " + limit.ToString("0");
        }
        label.Text = labelText;
        return label;
    }

    private void _on_back_pressed()
    {
        _sceneManager.ChangeScene("res://scene/select_level/SelectLevel.tscn");
    }

    private void _on_ad_button_pressed()
    {
        // On any other platform the button does nothing.
        if (OS.GetName() != "Android")
        {
            return;
        }
        void AdCallBackFunction(int code)
        {
            AdCallBack(code);
        }
        var fromBack = Callable.From<int>(AdCallBackFunction);
        TapTapUtil.InitAd();
        // The check avoids connecting a second time when an equal callable is already connected.
        if (!GodotTapTap.Instance.IsConnected(GodotTapTap.SignalName.OnRewardVideoAdCallback, fromBack))
        {
            GodotTapTap.Instance.Connect(GodotTapTap.SignalName.OnRewardVideoAdCallback, fromBack);
        }
        // Ad setup and connection happen even without a locked weapon; only showing the ad needs
        // one.
        if (_rewardWeapon == null)
        {
            return;
        }
        GodotTapTap.Instance.ShowRewardVideoAd();
    }
    
    public void AdCallBack(int code)
    {
        GD.Print("看广告:", code);
        // Only code 205 with a pending weapon grants the reward; other codes are just printed.
        if (code != 205 || _rewardWeapon == null)
        {
            return;
        }
        _globalGameData.AddRewardWeapons(_rewardWeapon.WeaponName);
        (_rewardWeapon.GetParent().GetParent() as SelectWeapon).UpdatePending(_rewardWeapon.WeaponName);
        var tween = CreateTween();
        // i goes from 0 to 100 over 0.5 s and is divided by 100, so the sprite fades from
        // transparent black to full colour; at i = 50 every channel is 0.5.
        tween.TweenMethod(Callable.From<float>(i =>
        {
            var value = i / 100;
            _rewardWeapon.GetSprite().Modulate = new Color(value, value, value, value);
        }), 0, 100, 0.5);
        // After the fade the panel is rebuilt as unlocked, which also clears _rewardWeapon.
        tween.Finished += () =>
        {
            UpdateWeaponInfo(_rewardWeapon);
        };
    }
    
}
