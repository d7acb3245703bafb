/*
 * Base class for player skills drawn as small icons. Auto skills only look up the global nodes and
 * do no more setup. Manual and Move skills become clickable 40x40 icons with a use-count tag. A
 * click clears the weapon node's current state, activates the skill, then shows its info. UseSkill
 * checks money, lets SkillUse place the skill, and charges only on success. AddToWeaponNode puts
 * the skill under a weapon and frees it when the game reaches ClearLevel, while Move skills pulse
 * between the weapon node's pong and clear signals.
 */
using Empty.preform.global_node.enemy_node;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.player_skill.skills;

public abstract partial class BaseSkill : TextureRect
{
    [Export] public abstract string SkillName { get; set; }
    [Export] protected abstract string SkillDescription { get; set; }
    [Export] protected abstract int SkillMoneyCost { get; set; }
    [Export] public virtual SkillType SkillUseType { get; set; } = SkillType.Auto;
    [Export] public virtual int AppearLevel { get; set; } = 1;
    [Export] public virtual int Weight { get; set; } = 10;
    public virtual int UseCountMax => 1;
    /// <summary>
    /// Zero means no count was set, and _Ready then fills it from UseCountMax for non-Auto skills.
    /// </summary>
    [Export] protected int UseCount = 0;
    /// <summary>
    /// The skill is freed when the game level equals this value, checked in _Ready and on each
    /// GameNextLevel signal.
    /// </summary>
    [Export] protected int ClearLevel = 0;

    protected BaseWeapon Weapon;
    protected GlobalGameData GameData;
    protected GlobalEnemyNode EnemyNode;
    protected GlobalWeaponNode WeaponNode;
    private PackedScene _tagScene =
        GD.Load<PackedScene>("res://preform/player_skill/tag_label/SkillTagLabel.tscn");

    private Label _tag;

    private bool _moveReady = false;
    private Tween _moveTween;

    public override void _Ready()
    {
        base._Ready();
        GameData = GetNode<GlobalGameData>("/root/GlobalGameData");
        EnemyNode = GetNode<GlobalEnemyNode>("/root/GlobalEnemyNode");
        WeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");

        // Auto skills return here, so they get no size, input handler or tag, and _tag stays null
        // for them.
        if (SkillUseType == SkillType.Auto)
            return;

        CustomMinimumSize = new Vector2(40.0f, 40.0f);
        // Centering the pivot in the 40x40 box makes the Move pulse scale around the icon's
        // middle.
        PivotOffset = new Vector2(20.0f, 20.0f);
        MouseFilter = MouseFilterEnum.Stop;

        // A skill whose clear level has already been reached is freed before any input is
        // connected.
        if (ClearLevel == GameData.GetGameLevel())
        {
            ClearSkill();
            return;
        }

        Connect(
            Control.SignalName.GuiInput,
            Callable.From((InputEvent @event) =>
            {
                if (@event.IsActionPressed("click"))
                {
                    // Clearing first resets any previous selection before this skill activates and
                    // shows its own info.
                    WeaponNode.EmitSignalClear();
                    ActivateSkill();
                    WeaponNode.ShowWeaponInfo(null, this);
                }
            })
        );

        if (SkillUseType == SkillType.Move)
            MoveReadySkill();

        if (UseCount == 0)
            UseCount = UseCountMax;

        _tag = _tagScene.Instantiate<Label>();
        AddChild(_tag);
        // The tag is always added but only gets a number when more than one use remains, so
        // single-use icons show no count.
        if (UseCount <= 1)
            return;
        _tag.Text = UseCount.ToString();
    }

    public bool UseSkill()
    {
        // Money is checked first but only taken after SkillUse succeeds, so a failed placement
        // costs nothing. The price is the shown one, which a skill may override.
        if (!GameData.EnoughMoney(GetMoneyCost()))
            return false;
        if (SkillUse())
        {
            GameData.UpdateCoin(-GetMoneyCost());
            return true;
        }
        else
            return false;
    }

    protected virtual bool SkillUse()
    {
        // Non-Auto skills go onto the game grid. Auto returns false here, so UseSkill charges
        // nothing unless a subclass overrides this.
        if (SkillUseType != SkillType.Auto)
            return GameData.GameGrid.AddSkill(this);

        return false;
    }

    public virtual void ClearSkill()
    {
        QueueFree();
    }

    public virtual void ActivateSkill()
    {
        if (SkillUseType == SkillType.Move)
        {
            // A Move skill only asks the weapon node to get ready for a move, and its pulse starts
            // when WeaponMovePong names this skill.
            WeaponNode.EmissionWeaponMoveReady(null!, this);
            return;
        }

        if (SkillUseType == SkillType.Manual)
        {
            // Each click spends one use. At zero, input is ignored, the icon fades three times at
            // 0.2 s each, then the info is hidden and the node freed.
            UseCount--;
            if (_tag != null)
                _tag.Text = UseCount.ToString();

            if (UseCount <= 0)
            {
                MouseFilter = MouseFilterEnum.Ignore;
                var tween = CreateTween().SetLoops(3);
                tween.TweenProperty(this, "modulate", new Color(1, 1, 1, 0), 0.2f).From(new Color(1, 1, 1, 1));
                tween.Finished += () =>
                {
                    WeaponNode.HideWeaponInfo();
                    QueueFree();
                };
            }
        }
    }

    public void AddToWeaponNode(BaseWeapon baseWeapon)
    {
        Weapon = baseWeapon;
        baseWeapon.AddChild(this);
        AddToWeapon(baseWeapon);

        WeaponNode.HideWeaponInfo();
    }

    protected virtual void AddToWeapon(BaseWeapon baseWeapon)
    {
        GameData.Connect(
            GlobalGameData.SignalName.GameNextLevel,
            Callable.From((int level) =>
            {
                // The level sent with GameNextLevel is matched exactly against ClearLevel.
                if (level == ClearLevel)
                {
                    ClearSkill();
                }
            })
        );
    }

    public virtual string GetSkillDescription()
    {
        return SkillDescription;
    }

    public virtual int GetMoneyCost()
    {
        return SkillMoneyCost;
    }

    public virtual bool SkillCheck(BaseWeapon weapon)
    {
        return false;
    }

    private void MoveReadySkill()
    {
        WeaponNode.Connect(
            GlobalWeaponNode.SignalName.WeaponMoveClear,
            Callable.From(() =>
            {
                if (_moveReady)
                {
                    _moveReady = false;
                    _moveTween?.Kill();
                    Scale = Vector2.One;
                }
            })
        );

        WeaponNode.Connect(
            GlobalWeaponNode.SignalName.WeaponMovePong,
            Callable.From((BaseWeapon weapon, BaseSkill skill) =>
            {
                // Pongs for other skills, or while this one is already pulsing, are ignored.
                if (_moveReady || skill != this)
                    return;
                _moveReady = true;

                _moveTween?.Kill();
                // 50 loops of two 0.2 s steps pulse for about 20 seconds. The tween then emits
                // WeaponMoveClear, which resets the flag and scale.
                _moveTween = CreateTween().SetLoops(50);
                _moveTween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
                _moveTween.TweenProperty(this, "scale", new Vector2(1.1f, 1.1f), 0.2f)
                    .From(new Vector2(1f, 1f));
                _moveTween.TweenProperty(this, "scale", new Vector2(1f, 1f), 0.2f)
                    .From(new Vector2(1.1f, 1.1f));
                _moveTween.Finished += () =>
                {
                    WeaponNode.EmitSignal(GlobalWeaponNode.SignalName.WeaponMoveClear);
                };
            })
        );
    }

    public void UpdateUseCount(int count)
    {
        // A negative count lowers the remaining uses, and the tag is refreshed to match.
        UseCount += count;
        _tag.Text = UseCount.ToString();
    }

    /// <summary>
    /// Auto skills have no icon interaction, Manual skills spend counted clicks, and Move skills
    /// pulse while selected for a move.
    /// </summary>
    public enum SkillType
    {
        Auto,
        Manual,
        Move
    }
}
