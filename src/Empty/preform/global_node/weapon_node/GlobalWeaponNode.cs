/*
 * A Godot CanvasLayer that hub-connects the weapon grid, the weapon list, the info popup and level
 * saving. Grid boxes are registered per row and per column, and moves are handed to
 * WeaponNodeMoveUtil with the matching table. GlobalGameData's MoveReady flag is shared state: it
 * is raised by a move pong, lowered by a clear or by GameClear, and a tap on the control clears a
 * pending move. SaveLevelData gathers the chosen weapons, the row layout and the map's children
 * into one SceneData that GlobalGameData stores.
 */
using Godot;
using Godot.Collections;
using Empty.preform.build;
using Empty.preform.grid;
using Empty.preform.ui.weapon_info;
using Empty.preform.global_node.game_data;
using Empty.preform.player_skill.skills;
using Empty.preform.weapon;
using Empty.preform.weapon_slot.drag_panel;
using Empty.vo;

namespace Empty.preform.global_node.weapon_node;


public partial class GlobalWeaponNode : CanvasLayer
{
    #region Var

    /// <summary>
    /// Boxes grouped by row index, in the order they were registered. This table alone backs random
    /// placement, removal, counting and saving.
    /// </summary>
    private readonly Dictionary<int, Array<GridBox>> _horizontalBoxes = [];
    /// <summary>
    /// Boxes grouped by column index. Only MoveUp and MoveDown read this table.
    /// </summary>
    private readonly Dictionary<int, Array<GridBox>> _verticalBoxes = [];
    /// <summary>
    /// Kept in step only through EmissionWeaponUpdate. GetCurrentWeapons hands out this same array,
    /// so callers see later changes.
    /// </summary>
    private Array<BaseWeapon> _weapons = [];
    private GlobalGameData _gameData;
    private readonly WeaponNodeUtil _util = new();
    private WeaponInfo _weaponInfo;
    private PackedScene _infoScene = GD.Load<PackedScene>("res://preform/ui/weapon_info/WeaponInfo.tscn");
    /// <summary>
    /// Pointer position at the last "click" press, compared on release to tell a tap from a drag.
    /// </summary>
    private Vector2 _startPos;
    #endregion

    /// <summary>
    /// Passed to the util when it picks the first weapon and level-up scenes, and written into
    /// saved SceneData.
    /// </summary>
    public bool UseAllWeapons { get; set; }
    
    #region Event
    public override void _Ready()
    {
        base._Ready();
        // Absolute path, so a GlobalGameData node must already sit under /root when this node
        // becomes ready.
        _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        _weaponInfo = _infoScene.Instantiate<WeaponInfo>();
        // The popup is created once, starts hidden and lives as a child of this layer.
        // ShowWeaponInfo and HideWeaponInfo then toggle it rather than rebuilding it.
        _weaponInfo.Visible = false;
        AddChild(_weaponInfo);
        // On GameClear the box tables and weapon list are emptied and MoveReady is lowered. The
        // next game's boxes can then register without mixing with stale ones.
        _gameData.Connect(GlobalGameData.SignalName.GameClear, Callable.From(() =>
        {
            ClearBoxes();
            _weapons.Clear();
            _gameData.MoveReady = false;
        }));
    }
    [Signal]
    public delegate void WeaponInfoEventHandler(bool visible);
    #endregion
    #region Box

    public Dictionary<int, Array<GridBox>> GetHBoxes()
    {
        return _horizontalBoxes;
    }

    private void ClearBoxes()
    {
        _horizontalBoxes.Clear();
        _verticalBoxes.Clear();
    }
    #endregion
    #region PanelEvent
    [Signal]
    public delegate void WeaponMoveClearEventHandler();

    /// <summary>
    /// Broadcasts the clear, lowers MoveReady and hides the popup in one step, so listeners and the
    /// shared flag agree.
    /// </summary>
    public void EmitSignalClear()
    {
        EmitSignal(SignalName.WeaponMoveClear);
        _gameData.MoveReady = false;
        HideWeaponInfo();
    }

    [Signal]
    public delegate void WeaponMoveReadyEventHandler(BaseWeapon weapon, BaseSkill skill = null);

    public void EmissionWeaponMoveReady(BaseWeapon weapon, BaseSkill skill = null)
    {
        EmitSignal(SignalName.WeaponMoveReady, weapon, skill);
    }

    [Signal]
    public delegate void WeaponMovePongEventHandler(BaseWeapon weapon, BaseSkill skill);

    /// <summary>
    /// Unlike EmissionWeaponMoveReady, the pong also raises MoveReady. A later tap on the control
    /// will then emit a clear.
    /// </summary>
    public void EmissionWeaponMovePong(BaseWeapon weapon, BaseSkill skill = null)
    {
        EmitSignal(SignalName.WeaponMovePong, weapon, skill);
        _gameData.MoveReady = true;
    }

    [Signal]
    public delegate void WeaponUpdateEventHandler(BaseWeapon weapon, string tag);

    /// <summary>
    /// Add appends without a duplicate check, and Remove drops the first matching entry. Any other
    /// tag leaves the list alone and is only forwarded. The tag travels as its enum name because
    /// the signal's parameter is a string.
    /// </summary>
    public void EmissionWeaponUpdate(BaseWeapon weapon, WeaponUpdateTag tag)
    {
        switch (tag)
        {
            case WeaponUpdateTag.Add:
                _weapons.Add(weapon);
                break;
            case WeaponUpdateTag.Remove:
                _weapons.Remove(weapon);
                break;
        }

        EmitSignal(SignalName.WeaponUpdate, weapon, tag.ToString());
    }

    public Array<BaseWeapon> GetCurrentWeapons()
    {
        return _weapons;
    }

    #endregion

    #region GridBoxMoveUtil

    /// <summary>
    /// Up and Left pass false as MoveUtil's last argument. Right and Down leave it at MoveUtil's
    /// default, so each axis shares one table and differs only by that flag.
    /// </summary>
    public bool MoveUp()
    {
        return WeaponNodeMoveUtil.MoveUtil(this, _verticalBoxes, false);
    }

    public bool MoveLeft()
    {
        return WeaponNodeMoveUtil.MoveUtil(this, _horizontalBoxes, false);
    }

    public bool MoveRight()
    {
        return WeaponNodeMoveUtil.MoveUtil(this, _horizontalBoxes);
    }

    public bool MoveDown()
    {
        return WeaponNodeMoveUtil.MoveUtil(this, _verticalBoxes);
    }

    /// <summary>
    /// The first box seen for an index creates that row's array, and later boxes are appended in
    /// call order.
    /// </summary>
    public void AddHorizontalBox(int index, GridBox box)
    {
        if (_horizontalBoxes.ContainsKey(index))
        {
            _horizontalBoxes[index].Add(box);
        }
        else
        {
            _horizontalBoxes.Add(index, [box]);
        }
    }

    public void AddVerticalBox(int index, GridBox box)
    {
        if (_verticalBoxes.ContainsKey(index))
        {
            _verticalBoxes[index].Add(box);
        }
        else
        {
            _verticalBoxes.Add(index, [box]);
        }
    }

    /// <summary>
    /// Only boxes reachable through the row table are candidates.
    /// </summary>
    public void AddRandomBox(BaseWeapon weapon)
    {
        Array<GridBox> emptyBoxes = [];
        foreach (var boxes in _horizontalBoxes.Values)
        {
            foreach (var box in boxes)
            {
                if (box.IsEmpty())
                {
                    emptyBoxes.Add(box);
                }
            }
        }
        if (emptyBoxes.Count == 0)
        {
            GD.Print("没有可用的网格盒子");
            return;
        }
        // GD.RandRange with ints includes both ends, so with 3 empty boxes the index is 0, 1 or 2.
        var randomIndex = GD.RandRange(0, emptyBoxes.Count - 1);
        emptyBoxes[randomIndex].AddWeapon(weapon);
    }

    /// <summary>
    /// Matches by instance, not by weapon name, and stops at the first box found. A weapon in no
    /// box leaves everything unchanged.
    /// </summary>
    public void RemoveWeapon(BaseWeapon weapon)
    {
        foreach (var array in _horizontalBoxes.Values)
        {
            foreach (var box in array)
            {
                if (ReferenceEquals(box.GetWeapon(), weapon))
                {
                    box.MoveWeapon();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Counts occupied boxes in the row table; this can differ from the length of _weapons, which
    /// is tracked separately.
    /// </summary>
    public int GetWeaponCount()
    {
        var count = 0;
        foreach (var array in _horizontalBoxes.Values)
        {
            foreach (var box in array)
            {
                if (!box.IsEmpty())
                {
                    count++;
                }
            }
        }

        return count;
    }

    #endregion
    #region Util

    public Array<WeaponNames> GetWeaponNames(int tag)
    {
        return _util.GetWeaponNames(tag);
    }

    public PackedScene GetLevelUpWeapon(WeaponNames weaponName)
    {
        return _util.LevelUpWeaponScene(weaponName, UseAllWeapons);
    }

    public BaseWeapon GetFirstWeapon()
    {
        // Each call instantiates a new node that belongs to the caller; nothing keeps it here.
        return _util.GetFirstWeapon(UseAllWeapons).Instantiate<BaseWeapon>();
    }

    public BaseWeapon GetWeaponNode(WeaponNames weaponName)
    {
        return _util.GetWeaponScene(weaponName).Instantiate<BaseWeapon>();
    }

    public (int, Color) GetTagColor(WeaponNames weaponName)
    {
        return _util.TagColor(weaponName);
    }

    #endregion
    #region WeaponInfo

    /// <summary>
    /// Does nothing outside the Game page. A non-null skill takes precedence over the weapon
    /// argument.
    /// </summary>
    public void ShowWeaponInfo(BaseWeapon weapon = null, BaseSkill skill = null)
    {
        if (_gameData.GetCurrentPage() is not PageName.Game) return;
        if (skill != null)
        {
            // Picking the same skill again while the popup is open closes it instead of reloading
            // it.
            if (_weaponInfo.Visible && ReferenceEquals(_weaponInfo.GetSkill(), skill))
            {
                _weaponInfo.Hide();
                EmitSignal(SignalName.WeaponInfo, false);
                return;
            }

            _weaponInfo.InitSkillInfo(skill);
            _weaponInfo.Show();
            EmitSignal(SignalName.WeaponInfo, true);
        }
        else
        {
            // Same toggle for weapons. A second call with the same weapon hides the popup, while a
            // different weapon replaces its contents and keeps it shown.
            if (_weaponInfo.Visible && ReferenceEquals(_weaponInfo.GetWeapon(), weapon))
            {
                _weaponInfo.Hide();
                EmitSignal(SignalName.WeaponInfo, false);
                return;
            }

            _weaponInfo.InitInfo(weapon);
            _weaponInfo.Show();
            EmitSignal(SignalName.WeaponInfo, true);
        }
    }

    public void HideWeaponInfo()
    {
        _weaponInfo.Visible = false;
        EmitSignal(SignalName.WeaponInfo, false);
    }

    #endregion
    #region _control_gui_input

    /// <summary>
    /// Press and release of "click" arrive as separate events, so the press position is stored and
    /// the check happens on release.
    /// </summary>
    private void _on_control_gui_input(InputEvent @event)
    {
        if (@event is not InputEventMouse mouseEvent) return;
        if (@event.IsActionPressed("click"))
        {
            _startPos = mouseEvent.GlobalPosition;
            return;
        }
        if (!@event.IsActionReleased("click")) return;
        // A release under 3 pixels from the press counts as a tap. For example, a press at
        // (100,100) and release at (101,102) is about 2.24 away and passes, while a longer drag
        // returns early and keeps the popup open.
        if (!(mouseEvent.GlobalPosition.DistanceTo(_startPos) < 3)) return;
        if (_weaponInfo.Visible)
        {
            HideWeaponInfo();
        }
        // Checked after hiding, so one tap can both close the popup and cancel a pending move.
        if (_gameData.MoveReady)
            EmitSignalClear();
    }
    #endregion
    #region LevelData

    public void SetCurrentWeapon(Dictionary<int, WeaponNames> weapons)
    {
        _util.SetCurrentWeapon(weapons);
    }

    public Dictionary<int, WeaponNames> GetCurrentWeapon()
    {
        return _util.GetCurrentWeapon();
    }

    /// <summary>
    /// Weapon choice, grid layout and the flag are filled here, and SaveMapData fills the map
    /// fields before the whole record is handed to GlobalGameData.
    /// </summary>
    public void SaveLevelData()
    {
        var sceneData = new SceneData();
        sceneData.CurrentWeapon = GetCurrentWeapon();
        sceneData.Grids = SaveGridData();
        sceneData.UseAllWeapons = UseAllWeapons;
        SaveMapData(sceneData);
        _gameData.SaveGameData(sceneData);
    }

    private void SaveMapData(SceneData sceneData)
    {
        var mapWeapons = new Dictionary<string, PackedScene>();
        var mapSkills = new Dictionary<string, PackedScene>();
        var builds = new Array<PackedScene>();
        var map = _gameData.GetCurrentMap();
        // Only direct children of the current map are looked at; panels or builds nested deeper
        // are not saved.
        foreach (var node in map.GetChildren())
        {
            switch (node)
            {
                case DragPanel dragPanel:
                {
                    var weapon = dragPanel.GetWeapon();
                    // Each packed weapon is keyed by its panel's name, and sibling node names are
                    // unique, so each panel gives at most one entry.
                    if (weapon != null && dragPanel.HasWeapon())
                    {
                        var packedScene = new PackedScene();
                        packedScene.Pack(weapon);
                        mapWeapons.Add(dragPanel.Name, packedScene);
                        foreach (var skillNode in weapon.GetChildren())
                        {
                            if (skillNode is not BaseSkill skill) continue;
                            var skillPacked = new PackedScene();
                            skillPacked.Pack(skill);
                            // Skills are keyed by the panel name and BaseMap restores one per panel,
                            // so a later skill under the same weapon takes the earlier one's place.
                            mapSkills[dragPanel.Name] = skillPacked;
                        }
                    }

                    break;
                }
                // Builds are kept as a plain list in child order, with no key tying them to a
                // position.
                case BaseBuild build:
                {
                    var packedScene = new PackedScene();
                    packedScene.Pack(build);
                    builds.Add(packedScene);
                    break;
                }
            }
        }
        
        sceneData.MapWeapons = mapWeapons;
        sceneData.Builds = builds;
        sceneData.UsingSkills = mapSkills;
    }

    /// <summary>
    /// For each row index, the boxes are turned into strings in registration order, with the text
    /// "null" for an empty box. A row holding one weapon and then an empty box becomes [that
    /// weapon's name, "null"].
    /// </summary>
    private Dictionary<int, Array> SaveGridData()
    {
        var dictionary = new Dictionary<int, Array>();
        foreach (var dict in GetHBoxes())
        {
            var pointer = new Array();
            foreach (var box in dict.Value)
            {
                if (box.GetWeapon() == null)
                {
                    pointer.Add("null");
                }
                else
                {
                    pointer.Add(box.GetWeapon().WeaponName.ToString());
                }
            }

            dictionary.Add(dict.Key, pointer);
        }

        return dictionary;
    }


    #endregion
}
