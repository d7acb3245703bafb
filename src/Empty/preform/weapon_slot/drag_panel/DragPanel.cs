/*
 * Implements a weapon slot that takes weapons and skills by click-to-move. GlobalWeaponNode's
 * WeaponMoveReady signal reaches MoveReady, which decides whether this slot accepts the item. If
 * it does, CanMove highlights the slot, stores the pending item and answers through
 * EmissionWeaponMovePong. A click on a highlighted slot while GlobalGameData.MoveReady is set runs
 * MoveWeapon or MoveSkill. These tween the item to the slot's screen position, then attach, buff,
 * repair or add the skill. The _adding flag runs from that click until the tween finishes and
 * blocks new requests, clicks and clears; Broken and Repair switch the slot's damaged state.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.player_skill.skills;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.weapon_slot.drag_panel;

public partial class DragPanel : TextureRect
{
    /// <summary>
    /// Set by AddAttackWeapon, and cleared by Broken or when any BaseWeapon child leaves the tree;
    /// the latter leaves _weapon set.
    /// </summary>
    private bool _hasWeapon;
    private GlobalWeaponNode _globalWeaponNode;
    private GlobalGameData _globalGameData;
    /// <summary>
    /// Texture paths swapped in by Broken and Repair.
    /// </summary>
    private string _break = "res://assets/images/ui/tower/broken.png";
    private string _normal = "res://assets/images/ui/tower/normal_.png";
    /// <summary>
    /// Exported so a slot can start broken; _Ready then applies the broken texture.
    /// </summary>
    [Export] private bool _isBroken;
    [Export] private AudioStreamPlayer2D _breakSound;
    [Export] private AudioStreamPlayer2D _repairSound;
    [Export] private AnimatedSprite2D _selectSprite;
    private BaseWeapon _weapon;
    /// <summary>
    /// Pending items stored by CanMove and cleared by CleanMoveTag; on click a pending weapon is
    /// handled before a pending skill.
    /// </summary>
    private BaseWeapon _readyWeapon;
    private BaseSkill _readySkill;

    #region init

    /// <summary>
    /// gui初始化
    /// </summary>
    public override void _Ready()
    {
        base._Ready();
        Connect(Control.SignalName.GuiInput, Callable.From<InputEvent>(@event => _on_gui_input(@event)));
        Connect(Node.SignalName.ChildExitingTree, Callable.From<Node>(node => OnChildExitingTree(node)));
        _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
        _globalWeaponNode.Connect(
            GlobalWeaponNode.SignalName.WeaponMoveReady,
            Callable.From<BaseWeapon, BaseSkill>((weapon, skill) =>
                MoveReady(weapon, skill)));
        _globalWeaponNode.Connect(
            GlobalWeaponNode.SignalName.WeaponMoveClear,
            Callable.From(() =>
            {
                // While a move tween runs, the clear is skipped because the tween's Finished
                // handler still reads the pending item and calls CleanMoveTag itself.
                if (!_adding) CleanMoveTag();
            }));
        if (_isBroken) Texture = GD.Load(_break) as Texture2D;
    }

    /// <summary>
    /// True from a click until the move tween finishes; MoveReady, _on_gui_input and the clear
    /// handler all check it.
    /// </summary>
    private bool _adding;
    
    /// <summary>
    /// 清除移动标记
    /// </summary>
    private void CleanMoveTag()
    {
        _readyWeapon = null;
        _readySkill = null;
        _selectSprite.Hide();
    }

    /// <summary>
    /// 初始化Drag槽
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="size"></param>
    public void InitDragPanel(Vector2 pos, Vector2 size)
    {
        Position = pos;
        Size = size;
    }

    #endregion

    #region gui

    /// <summary>
    /// 攻击槽gui监听
    /// </summary>
    /// <param name="event"></param>
    public void _on_gui_input(InputEvent @event)
    {
        base._Input(@event);

        //单击鼠标左键时，判断注释，如果是，则喷发武器移动停止信号，并开始移动武器
        if (!@event.IsActionPressed("click"))
            return;

        // The select sprite's visibility is the sign that CanMove accepted an item for this slot.
        if (!_selectSprite.Visible || !_globalGameData.MoveReady || _adding)
            return;
        // Set before the clear call, so the WeaponMoveClear handler in _Ready leaves this slot's
        // pending item in place.
        _adding = true;
        _globalWeaponNode.EmitSignalClear();
        _globalGameData.MoveReady = false;
        // The slot's GlobalPosition is turned into a translation and passed through the camera's
        // canvas transform. For example, GlobalPosition (100, 50) with a canvas shift of (-20, 0)
        // gives (80, 50).
        var transform = GetViewport().GetCamera2D().GetCanvasTransform();
        var slotTransform = Transform2D.Identity.Translated(GlobalPosition);
        var targetPosition = transform * slotTransform * Vector2.Zero;

        if (_readyWeapon != null)
        {
            MoveWeapon(targetPosition);
        }
        else if (_readySkill != null)
        {
            MoveSkill(targetPosition);
        }
    }

    #endregion

    #region logic

    /// <summary>
    /// 添加攻击槽位武器
    /// </summary>
    /// <param name="weapon"></param>
    public void AddAttackWeapon(BaseWeapon weapon)
    {
        // Reset so the weapon sits at the slot's origin, and is then resized to the slot.
        weapon.Position = Vector2.Zero;
        AddChild(weapon);
        weapon.ChangeSize(Size);
        weapon.Activation();
        _hasWeapon = true;
        _weapon = weapon;
        if (weapon.IsStar()) weapon.ActivateStar();
    }

    #endregion

    #region logic2

    /// <summary>
    /// 移动预加载
    /// </summary>
    /// <param name="weapon">武器</param>
    /// <param name="skill">技能</param>
    private void MoveReady(BaseWeapon weapon, BaseSkill skill)
    {
        // 当如果是技能，则判断技能 
        if (!Visible || _adding)
            return;

        // A skill needs a weapon already in the slot, and SkillCheck on that weapon decides.
        if (skill != null)
        {
            if (_weapon == null)
            {
                return;
            }

            if (skill.SkillCheck(_weapon))
            {
                CanMove(null, skill);
            }

            return;
        }

        //如果武器类型为实用武器，且检测通过则可以移动
        if (weapon.WeaponType == WeaponType.Util)
        {
            if (weapon.ActivationUtilCheck(this))
            {
                CanMove(weapon);
            }

            return;
        }

        //如果槽位损坏，则不能进行放置
        if (_isBroken)
            return;

        //当武器是攻击武器，且槽位没有武器，可以移动
        if (weapon.WeaponType == WeaponType.Attack && !_hasWeapon)
        {
            CanMove(weapon);
            return;
        }

        //当武器是buff武器时，且槽位有武器，且buff检测有效时，可以移动
        if (weapon.WeaponType != WeaponType.Buff || !_hasWeapon || !weapon.BuffBeforeCheck(_weapon))
            return;
        CanMove(weapon);
    }

    /// <summary>
    /// 移动允许
    /// </summary>
    /// <param name="weapon">武器</param>
    /// <param name="skill">技能</param>
    private void CanMove(BaseWeapon weapon = null, BaseSkill skill = null)
    {
        _selectSprite.Show();
        if (skill != null)
        {
            _readySkill = skill;
        }
        else
        {
            _readyWeapon = weapon;
        }

        // Exactly one of the two arguments is non-null here.
        _globalWeaponNode.EmissionWeaponMovePong(weapon, skill);
    }

    #endregion

    #region logic3

    /// <summary>
    /// 修复
    /// </summary>
    public void Repair()
    {
        _repairSound.Play();
        _isBroken = false;
        Texture = GD.Load(_normal) as Texture2D;
        // Fades the slot in from transparent to opaque over 0.5 seconds.
        CreateTween().TweenProperty(this, "modulate", new Color(1, 1, 1, 1), 0.5)
            .From(new Color(1, 1, 1, 0)).SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
    }

    /// <summary>
    /// 损坏，移除槽位上的武器
    /// </summary>
    public void Broken()
    {
        _breakSound.Play();
        _isBroken = true;
        _hasWeapon = false;
        // Flashes red, holds for 1 second, then returns to white over 0.5 seconds.
        Modulate = Colors.Red;
        var tween = CreateTween();
        tween.TweenInterval(1f);
        tween.TweenProperty(this, "modulate", Colors.White, 0.5f);
        // Each BaseWeapon child gets RemoveWeapon; other children are skipped by the
        // null-conditional call.
        foreach (var child in GetChildren())
        {
            var weapon = child as BaseWeapon;
            weapon?.RemoveWeapon();
        }

        _weapon = null;
        Texture = GD.Load(_break) as Texture2D;
    }

    #endregion

    #region get/set

    /// <summary>
    /// 获取Drag槽是否损坏
    /// </summary>
    /// <returns></returns>
    public bool IsBroken()
    {
        return _isBroken;
    }

    /// <summary>
    /// 获取Drag槽是否有武器
    /// </summary>
    /// <returns></returns>
    public bool HasWeapon()
    {
        return _hasWeapon;
    }

    /// <summary>
    /// drag槽子树退出树时，检测drag槽是否还有武器，如果不是，则关闭检测
    /// </summary>
    /// <param name="child">子节点</param>
    private void OnChildExitingTree(Node child)
    {
        if (child is BaseWeapon)
            _hasWeapon = false;
    }

    /// <summary>
    /// 获取drag槽拥有的武器
    /// </summary>
    /// <returns>drag拥有的武器</returns>
    public BaseWeapon GetWeapon()
    {
        return _weapon;
    }

    #endregion

    private void MoveWeapon(Vector2 targetPosition)
    {
        _globalWeaponNode.RemoveWeapon(_readyWeapon);
        // Speed is 1000 units per second, so 500 units gives 0.5 seconds.
        var duration = targetPosition.DistanceTo(_readyWeapon.GlobalPosition) / 1000;
        var tween = CreateTween();
        tween.TweenProperty(_readyWeapon, "global_position", targetPosition, duration);
        tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Elastic);

        tween.Finished += () =>
        {
            _globalWeaponNode.HideWeaponInfo();
            _adding = false;
            // Util weapons are not reparented: the slot is repaired and the weapon acts on it.
            if (_readyWeapon.WeaponType == WeaponType.Util)
            {
                Repair();
                _readyWeapon.ActivationUtil(this);
                CleanMoveTag();
                return;
            }

            // Detached first because a Godot node can have only one parent and AddAttackWeapon
            // calls AddChild. A Buff weapon is detached and not added anywhere here.
            _readyWeapon.GetParent().RemoveChild(_readyWeapon);
            switch (_readyWeapon.WeaponType)
            {
                case WeaponType.Attack:
                    AddAttackWeapon(_readyWeapon);
                    break;
                case WeaponType.Buff:
                    // The buff is applied to the weapon currently held in this slot.
                    _readyWeapon.BuffActivation(_weapon);
                    break;
            }

            CleanMoveTag();
        };
    }

    private void MoveSkill(Vector2 targetPosition)
    {
        var duration = targetPosition.DistanceTo(_readySkill.GlobalPosition) / 1000;
        var tween = CreateTween();
        tween.TweenProperty(_readySkill, "global_position", targetPosition, duration);
        // Runs after the move, fading the skill out over 0.2 seconds.
        tween.TweenProperty(_readySkill, "modulate", new Color(1, 1, 1, 0), 0.2f);

        tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Elastic);

        tween.Finished += () =>
        {
            _adding = false;
            // The skill is detached and handed to the slot's weapon through AddToWeaponNode.
            _readySkill.GetParent().RemoveChild(_readySkill);
            _readySkill.AddToWeaponNode(_weapon);
            CleanMoveTag();
        };
    }
}
