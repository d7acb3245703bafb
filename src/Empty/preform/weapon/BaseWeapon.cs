/*
 * Abstract base for weapons shown as Godot UI panels: it holds combat stats, ammo, critical and
 * debuff data, and drives firing once activated. _Ready resolves the global nodes, builds the
 * WeaponsUtil helper and loads stored debuffs. Activation then creates the repeating ShootTimer
 * and the AttackRange child. After that, each timer tick runs AttackCheck, which picks a target
 * and calls the overridable Attack. Stat changes go through the Update methods, which check the
 * limits, retime the ShootTimer and record a buff through WeaponsUtil. Clicking an inactive weapon
 * starts a pulsing move-ready state, coordinated through GlobalWeaponNode signals that every
 * instance subscribes to.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Empty.preform.audio_play;
using Empty.preform.deBuff;
using Empty.preform.effect.buff;
using Empty.preform.enemy;
using Empty.preform.global_node.bullet_node;
using Empty.preform.global_node.enemy_node;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.hit_text;
using Empty.preform.player_skill.skills;
using Empty.preform.util;
using Empty.preform.weapon.attack_range;
using Empty.preform.weapon.util;
using Godot;
using Godot.Collections;

namespace Empty.preform.weapon;

public abstract partial class BaseWeapon : Panel
{
    [Export] public Marker2D ShootMarker2D; //子弹发射点
    [Export] public string Uid { get; private set; } //唯一标识

    public virtual int AttackSpeedLimit { get; set; } //攻速限制

    public virtual int BounceLimit { get; set; } //弹跳限制

    public virtual float AttackRangeLimit { get; set; } //射击范围限制

    [Export] public int CriticalHitRate; //暴击率

    [Export] public float CriticalDamage = 3; //暴击伤害
    
    /// <summary>
    /// Live debuff list read by ApplyDeBuff; _Ready fills it from DeBuffJsons and AddDeDeBuff keeps
    /// the two in step.
    /// </summary>
    private readonly List<DeBuffVo> _deBuffs = [];
    
    /// <summary>
    /// Exported JSON strings, one per DeBuffVo, so debuffs can be stored with the node; AddDeDeBuff
    /// rewrites the matching entry on each change.
    /// </summary>
    [Export] public Array<string> DeBuffJsons = [];
    
    public Sprite2D Sprite;
    public AnimatedSprite2D AnimatedSprite;
    /// <summary>
    /// Set only by ActivationDataChange; AttackCheck does nothing until it is true, and clicks
    /// enter move-ready only while it is false.
    /// </summary>
    private bool _activation = false; //激活状态

    public AttackRange AttackRangeNode;
    protected AudioStreamPlayer2D AudioAttack; //攻击音效
    protected AudioStreamPlayer2D AudioReload; //换弹音效

    protected virtual string AudioBuff { get; set; }

    protected virtual int Tag { get; set; } //用于合并人体炸弹的 Tag 标识

    [Export] private bool _isStar = false; //是否是星星武器

    [Export] private int _temporaryAttackSpeed = 0; //临时攻击速度

    [Export] private int _temporaryAttackDamage = 0; //临时攻击伤害

    public virtual string Describe { get; set; } //描述

    public virtual WeaponType WeaponType { get; set; } //武器类型

    [Export] public virtual float Damage { get; set; } //伤害

    [Export] public virtual int AttackSpeed { get; set; } //攻速

    public virtual int BulletCapacity { get; set; } //子弹容量

    public virtual string StarDescribe { get; set; } //星星武器 描述

    [Export] public virtual float AttackRange { get; set; } //射击范围

    [Export] public virtual int MaxBounces { get; set; } //最大弹射次数，仅适用于弹射基石

    protected virtual float RecoilForce { get; set; } //子弹后坐力

    private bool _isLevelUp = false; //是否是升级的武器

    [Export] public int BulletCount = 0; //剩余子弹
    public Label BulletCountLabel; //子弹数量

    //节点和数据
    protected GlobalEnemyNode GlobalEnemyNode;
    protected GlobalWeaponNode GlobalWeaponNode;
    protected GlobalBulletNode GlobalBulletNode;
    protected GlobalGameData GlobalGameData;

    protected Timer ShootTimer; //射击计时器

    public bool IsLocked { get; set; } //是否锁定

    private Vector2 _baseScale; //基础大小

    protected WeaponsUtil WeaponUtil;

    public bool IsReloading { get; set; } = false; //是否在换弹中

    public int NumberTag; //武器编号

    /// <summary>
    /// Loaded once per instance when the field initializes; Activation instantiates it only when
    /// AttackRange is above zero.
    /// </summary>
    private PackedScene _rangeScene = GD.Load<PackedScene>("res://preform/weapon/attack_range/AttackRange.tscn");

    private Tween _vibrateTween; //震动效果

    /// <summary>
    /// Global mouse position when "click" is pressed; the release compares against it to tell a
    /// click from a drag.
    /// </summary>
    private Vector2 _startPos; //气泡点击位置
    private Tween _moveTween; //移动动画
    /// <summary>
    /// True while this weapon runs its pulsing move-ready tween; it stops both move signal handlers
    /// from restarting or clearing twice.
    /// </summary>
    private bool _moveReady; //移动准备

    public abstract WeaponNames WeaponName { get; set; } //武器名称

    public override void _Ready()
    {
        base._Ready();

        // Keeps an exported or earlier Uid and generates a GUID only when none exists.
        Uid ??= Guid.NewGuid().ToString();

        // Rebuild the live debuff list from the stored JSON before anything can apply debuffs.
        foreach (var json in DeBuffJsons)
        {
            var deBuff = JsonSerializer.Deserialize<DeBuffVo>(json);
            _deBuffs.Add(deBuff);
        }

        MouseFilter = MouseFilterEnum.Pass;
        GlobalEnemyNode = GetNode<GlobalEnemyNode>("/root/GlobalEnemyNode");
        GlobalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
        GlobalBulletNode = GetNode<GlobalBulletNode>("/root/GlobalBulletNode");
        GlobalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");


        AudioAttack = GetNodeOrNull<AudioStreamPlayer2D>("attack");
        AudioReload = GetNodeOrNull<AudioStreamPlayer2D>("reload");

        // WeaponUtil must exist before the style box, the sprite lookup and every Update method
        // that records buffs.
        WeaponUtil = new WeaponsUtil(this, GlobalWeaponNode);

        // Starts with a full magazine, replacing any exported BulletCount.
        BulletCount = BulletCapacity;

        WeaponUtil.InitStyleBox();

        _baseScale = WeaponUtil.GetSprite().Scale;

        GuiInput += (@event) => OnGuiInput(@event);
        GlobalWeaponNodeConnect();
    }

    private void GlobalWeaponNodeConnect()
    {
        // Every weapon gets this clear signal, but only the one in the move-ready state stops its
        // tween and resets its scale.
        GlobalWeaponNode.WeaponMoveClear += () =>
        {
            if (!_moveReady) return;
            _moveReady = false;
            _moveTween?.Kill();
            Scale = Vector2.One;
        };
        // The pong signal reaches all weapons; only the named weapon that is not already pulsing
        // reacts, and the skill argument is not used.
        GlobalWeaponNode.WeaponMovePong += (weapon, skill) =>
        {
            if (_moveReady || weapon != this) return;
            _moveReady = true;
            _moveTween?.Kill();
            // Each loop grows to 1.1 and back in two 0.2 s steps, so 50 loops last 50 × 0.4 = 20 s
            // before Finished clears the move state.
            _moveTween = CreateTween().SetLoops(50);
            _moveTween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
            _moveTween.TweenProperty(this, "scale", new Vector2(1.1f, 1.1f), 0.2f)
                .From(new Vector2(1, 1)); // 第一段伸缩变换
            _moveTween.TweenProperty(this, "scale", new Vector2(1, 1), 0.2f)
                .From(new Vector2(1.1f, 1.1f));
            _moveTween.Finished += () => { GlobalWeaponNode.EmitSignal(GlobalWeaponNode.SignalName.WeaponMoveClear); };
        };
    }

    /// <summary>
    /// 射击前置检查
    /// </summary>
    protected virtual void AttackCheck()
    {
        // Inactive weapons, and those WeaponUtil says cannot fire, skip the tick.
        if (!_activation || !WeaponUtil.CanFire()) return;
        var enemy = GetTargetEnemy();
        if (enemy == null)
        {
            //无目标则换弹
            if (WeaponUtil.NeedReload())
            {
                Reload();
            }

            return;
        }

        // Only the target's global position is passed on, so Attack overrides aim at a point
        // rather than at the enemy node.
        Attack(enemy.GlobalPosition);
    }

    /// <summary>
    /// 找最近的敌人
    /// </summary>
    protected virtual BaseEnemy GetTargetEnemy()
    {
        return AttackRangeNode.GetFirstEnemy();
    }

    /// <summary>
    /// 攻击
    /// </summary>
    protected virtual void Attack(Vector2 target)
    {
        // The base attack only plays the sound and spends ammo.
        AudioAttack?.Play();
        //弹药
        if (BulletCapacity > 0)
        {
            // A BulletCapacity of zero or less means no magazine, so ammo is neither counted nor
            // reloaded. Firing the last round (1 → 0) starts a reload at once.
            BulletCount--;
            BulletCountLabel.Text = BulletCount.ToString();
            if (BulletCount == 0)
            {
                Reload();
            }
        }
    }

    /// <summary>
    /// 增加最大弹射数量
    /// </summary>
    /// <param name="bounces"></param>
    public void UpdateMaxBounces(int bounces)
    {
        MaxBounces += bounces;
        WeaponUtil.AddBuff(BuffType.Bounces, bounces);
    }

    /// <summary>
    /// 增加伤害
    /// </summary>
    public virtual int UpdateDamage(float damage)
    {
        // Weapons with Damage ≤ 0 refuse the bonus and return 0. The return value truncates: a 2.7
        // bonus adds 2.7 to Damage but reports 2.
        if (Damage <= 0) return 0;
        Damage += damage;
        WeaponUtil.AddBuff(BuffType.Damage, damage);
        return (int)damage;
    }

    /// <summary>
    /// 增加暴击伤害
    /// </summary>
    public int UpdateCriticalDamage(float criticalDamage)
    {
        // This is gated on Damage, not CriticalDamage, so weapons without damage gain no critical
        // bonus.
        if (Damage <= 0) return 0;
        CriticalDamage += criticalDamage;
        WeaponUtil.AddBuff(BuffType.CriticalDamage, criticalDamage);
        return (int)criticalDamage;
    }

    /// <summary>
    /// 增加暴击率
    /// </summary>
    public int UpdateCriticalHitRate(int criticalHitRate)
    {
        if (Damage <= 0) return 0;
        CriticalHitRate += criticalHitRate;
        // The rate is capped at 90, but the full requested amount is recorded and returned: 85 +
        // 10 stores 90 and reports 10.
        if (CriticalHitRate > 90)
        {
            CriticalHitRate = 90;
        }

        WeaponUtil.AddBuff(BuffType.CriticalHit, criticalHitRate);
        return criticalHitRate;
    }

    /// <summary>
    /// 增加临时伤害
    /// </summary>
    public int UpdateTemporaryAttackDamage(int damage)
    {
        // Unlike UpdateDamage, there is no Damage check here; the amount goes into the temporary
        // pool that GetDamage and ShowDamage add on top of Damage.
        _temporaryAttackDamage += damage;
        WeaponUtil.AddBuff(BuffType.Damage, damage);
        return damage;
    }


    /// <summary>
    /// 增加攻速
    /// </summary>
    /// <param name="speed"></param>
    public virtual int UpdateAttackSpeed(int speed)
    {
        // Once base speed has reached the limit, only increases are refused; they return 0 without
        // recording a buff. Decreases always apply.
        if (speed > 0 && AttackSpeed >= AttackSpeedLimit) return 0;
        AttackSpeed += speed;
        if (AttackSpeed > AttackSpeedLimit)
        {
            AttackSpeed = AttackSpeedLimit;
        }

        // The timer runs on base plus temporary speed, capped at the limit, with a WaitTime of 10
        // / speed seconds. For example, base 8 plus temporary 4 is 12, capped to a limit of 10,
        // giving one tick per second.
        var currentAS = AttackSpeed + _temporaryAttackSpeed;
        if (currentAS > AttackSpeedLimit)
        {
            currentAS = AttackSpeedLimit;
        }

        if (currentAS > 0)
        {
            // ShootTimer is null until Activation creates it, and only when AttackSpeedLimit > 0.
            // A timer stopped by a speed of zero or less starts again.
            if (ShootTimer != null)
            {
                ShootTimer.WaitTime = 10f / currentAS;
                if (ShootTimer.IsStopped() && ShootTimer.IsInsideTree()) ShootTimer.Start();
            }
        }
        else if (ShootTimer != null)
        {
            ShootTimer.Stop();
        }

        WeaponUtil.AddBuff(BuffType.AttackSpeed, speed);

        return speed;
    }

    /// <summary>
    /// 增加临时攻速
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    public int UpdateTemporaryAttackSpeed(int speed)
    {
        // At the cap the temporary amount is still stored, so it counts if base speed later drops.
        // The timer and buff record stay untouched and 0 is returned.
        if (speed > 0 && GetCurrentAttackSpeed() >= AttackSpeedLimit)
        {
            _temporaryAttackSpeed += speed;
            return 0;
        }

        _temporaryAttackSpeed += speed;
        var currentAS = AttackSpeed + _temporaryAttackSpeed;
        if (currentAS > AttackSpeedLimit)
        {
            currentAS = AttackSpeedLimit;
        }

        if (currentAS > 0)
        {
            if (ShootTimer != null)
            {
                // Same 10 / speed timing as UpdateAttackSpeed: a combined speed of 5 fires every 2
                // s.
                ShootTimer.WaitTime = 10f / currentAS;
                if (ShootTimer.IsStopped() && ShootTimer.IsInsideTree()) ShootTimer.Start();
            }
        }
        else if (ShootTimer != null)
        {
            ShootTimer.Stop();
        }

        WeaponUtil.AddBuff(BuffType.AttackSpeed, speed);

        return speed;
    }

    /// <summary>
    /// 增加射程
    /// </summary>
    /// <param name="range"></param>
    public int UpdateAttackRange(float range)
    {
        // Only the starting value is compared with the limit, so one call can pass it: 290 + 20
        // with a limit of 300 yields 310.
        if (range > 0 && AttackRange >= AttackRangeLimit) return 0;
        AttackRange += range;
        // Activation creates AttackRangeNode only when AttackRange was above zero, so this call
        // expects an activated ranged weapon.
        AttackRangeNode.UpdateRange(AttackRange);
        WeaponUtil.AddBuff(BuffType.AttackRange, range);
        return (int)range;
    }

    /// <summary>
    /// 激活星星
    /// </summary>
    public virtual void ActivateStar()
    {
        // Plays the star sound, sets the flag and adds a star badge sprite at (40, 40) in panel
        // coordinates.
        AudioPlayNode.PlayAudio(this, "res://assets/audio/weapon/star.ogg");
        _isStar = true;
        var sprite = new Sprite2D()
        {
            Texture = GD.Load<Texture2D>("res://assets/images/weapon/star_tag.png"),
            Position = new Vector2(40, 40),
        };
        AddChild(sprite);
    }

    /// <summary>
    /// 是否是星星武器
    /// </summary>
    /// <returns></returns>
    public bool IsStar()
    {
        return _isStar;
    }

    /// <summary>
    /// 弹药换弹
    /// </summary>
    protected virtual void Reload()
    {
        // The guard stops a second empty-magazine or no-target call from restarting the reload;
        // only ReloadFinished clears the flag.
        if (IsReloading) return;
        IsReloading = true;
        AudioReload?.Play(); //清空弹夹音效
    }

    /// <summary>
    /// 换弹完成
    /// </summary>
    protected void ReloadFinished()
    {
        // Reached through OnAnimationFinished when the "reload" animation ends; refills the
        // magazine and the label.
        BulletCount = BulletCapacity;
        BulletCountLabel.Text = BulletCount.ToString();
        IsReloading = false;
    }

    /// <summary>
    /// 获取伤害
    /// </summary>
    /// <returns></returns>
    public virtual (float, DamageType) GetDamage()
    {
        // CriticalDamage is added flat, not multiplied: Damage 10, temporary 2 and CriticalDamage
        // 3 give 15 on a critical and 12 otherwise.
        if (MathUtil.GetProbability(CriticalHitRate))
        {
            return ((CriticalDamage + Damage + _temporaryAttackDamage), DamageType.Critical);
        }

        return ((Damage + _temporaryAttackDamage), DamageType.Normal);
    }

    public float ShowDamage()
    {
        // Display value without the critical roll.
        return Damage + _temporaryAttackDamage;
    }


    /// <summary>
    /// 升级武器的方法
    /// </summary>
    public PackedScene UpdateLevel(bool handle = false)
    {
        // The replacement scene is looked up by WeaponName in GlobalWeaponNode; this weapon itself
        // is not changed.
        return GlobalWeaponNode.GetLevelUpWeapon(WeaponName);
    }

    /// <summary>
    /// 是否是升级的武器
    /// </summary>
    /// <returns></returns>
    public bool IsLevelUp()
    {
        return _isLevelUp;
    }

    /// <summary>
    /// 设置升级
    /// </summary>
    public void SetLevelUp(bool lv = true)
    {
        _isLevelUp = lv;
    }

    public void CleanLevelUp()
    {
        _isLevelUp = false;
    }

    /// <summary>
    /// 获取武器的tag 用于合成编号
    /// </summary>
    /// <returns></returns>
    public int GetNameLevel()
    {
        return NumberTag;
    }

    /// <summary>
    /// 获取随机范围内的敌人
    /// </summary>
    /// <returns></returns>
    public BaseEnemy GetRandomEnemy(BaseEnemy excludeEnemy = null)
    {
        // Picks among all enemies inside the attack range, optionally leaving out one enemy.
        return GetEnemyUtil.GetRandomEnemy(AttackRangeNode.GetAllEnemies(), excludeEnemy);
    }

    /// <summary>
    /// 获取当前攻速
    /// </summary>
    /// <returns></returns>
    public int GetCurrentAttackSpeed()
    {
        // Caps only from above; a negative sum is returned as is.
        var currentAS = AttackSpeed + _temporaryAttackSpeed;
        return currentAS > AttackSpeedLimit ? AttackSpeedLimit : currentAS;
    }

    public virtual void Activation()
    {
        //攻击逻辑
        if (AttackSpeedLimit > 0)
        {
            // Weapons with an AttackSpeedLimit of zero get no timer and never fire on ticks.
            ShootTimer = new Timer
            {
                OneShot = false,
                Autostart = true
            };
            // Sets WaitTime from the current speed before the timer is added. Start is skipped
            // here because the timer is not yet in the tree, and Autostart starts it on AddChild.
            UpdateAttackSpeed(0);
            ShootTimer.Timeout += AttackCheck;
            AddChild(ShootTimer);
        }

        //武器范围
        if (AttackRange > 0)
        {
            AttackRangeNode = _rangeScene.Instantiate<AttackRange>();
            AddChild(AttackRangeNode);
            // Centred at half the panel size; the third argument tells the range node whether the
            // weapon uses ammo.
            AttackRangeNode.InitSize(AttackRange, Size / 2, BulletCapacity > 0);
        }

        // Must run before the first AttackCheck below, which returns early until _activation is
        // true.
        ActivationDataChange();

        if (Damage > 0)
        {
            // A one-shot scene-tree timer makes a first check 0.1 s after activation rather than
            // waiting a full ShootTimer interval.
            GetTree().CreateTimer(0.1).Timeout += AttackCheck;
        }
    }

    protected void ActivationDataChange()
    {
        _activation = true;
        WeaponUtil.ActivationDataChange();
    }

    /// <summary>
    /// 激活工具类武器
    /// </summary>
    /// <param name="target"></param>
    public virtual void ActivationUtil(Node target)
    {
        // Default tool activation only frees this weapon.
        QueueFree();
    }

    /// <summary>
    /// 工具武器激活判断
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public virtual bool ActivationUtilCheck(Node target)
    {
        // Default: no target accepts this weapon as a tool.
        return false;
    }

    /// <summary>
    /// buff激活
    /// </summary>
    /// <param name="target"></param>
    public virtual void BuffActivation(BaseWeapon target)
    {
        // Consumes the buff weapon: the sound plays on the target, one use is counted for this
        // WeaponName in user data, and this weapon is freed.
        AudioPlayNode.PlayAudio(target, AudioBuff);
        GlobalGameData.GetUserData().UpdateKillCount(WeaponName,1);
        QueueFree();
    }

    /// <summary>
    /// buff激活判断
    /// </summary>
    public virtual bool BuffBeforeCheck(BaseWeapon target)
    {
        // Default accepts every target.
        return true;
    }

    [Signal]
    public delegate void OnClickEventHandler();

    private void OnGuiInput(InputEvent @event)
    {
        if (@event.IsActionPressed("click"))
        {
            _startPos = GetGlobalMousePosition();
        }
        else if (@event.IsActionReleased("click"))
        {
            // A release within 3 pixels of the press counts as a click; longer moves are treated
            // as drags and ignored here.
            if (GetGlobalMousePosition().DistanceTo(_startPos) < 3)
            {
                GlobalWeaponNode.ShowWeaponInfo(this);
                // Only weapons not yet activated can enter move-ready.
                if (!_activation) MoveReady();
            }
        }
    }

    public void Lock()
    {
        WeaponUtil.CreateLock();
    }

    public void Unlock()
    {
        WeaponUtil.UnLock();
    }

    /// <summary>
    /// 移除武器
    /// </summary>
    public virtual void RemoveWeapon()
    {
        // Only attack weapons notify GlobalWeaponNode of their removal before being freed.
        if (WeaponType == WeaponType.Attack)
        {
            GlobalWeaponNode.EmissionWeaponUpdate(this, WeaponUpdateTag.Remove);
        }

        QueueFree();
    }

    /// <summary>
    /// 武器移动准备
    /// </summary>
    private void MoveReady()
    {
        // A lone weapon has nothing to swap with. Any earlier move-ready state is cleared before
        // this weapon is announced.
        if (GlobalWeaponNode.GetWeaponCount() == 1) return;
        if (GlobalGameData.MoveReady)
        {
            GlobalWeaponNode.EmitSignalClear();
        }

        GlobalWeaponNode.EmissionWeaponMoveReady(this);
    }

    public virtual void OnAnimationFinished()
    {
        // Magazine weapons finish reloading when their "reload" animation ends. AnimatedSprite is
        // not assigned in this class and must be set before this runs.
        if (AnimatedSprite.GetAnimation() == "reload" && BulletCapacity > 0)
        {
            ReloadFinished();
        }
    }

    public void ChangeSize(Vector2 size)
    {
        WeaponUtil.UpdateWeaponSize(size);
    }

    /// <summary>
    /// 是否激活
    /// </summary>
    /// <returns></returns>
    public bool IsActive()
    {
        return _activation;
    }

    /// <summary>
    /// 获取显示精灵
    /// </summary>
    /// <returns></returns>
    public Node2D GetSprite()
    {
        return WeaponUtil.GetSprite();
    }

    public virtual string UnlockCondition { get; set; }

    public virtual bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        return false;
    }

    /// <summary>
    /// 添加减益
    /// </summary>
    public void AddDeDeBuff(DeBuffVo deBuff)
    {
        // Merge rule: a debuff with the same name is replaced only by a stronger one. An existing
        // strength of 2 becomes 3 when 3 arrives, while a new 1 or 2 is ignored.
        var (buff,canAdd) = GetDeBuffByName(deBuff.DeBuffName, deBuff.Strength);
        if (!canAdd) return;
        if (buff == null)
        {
            _deBuffs.Add(deBuff);
            // The JSON list is updated alongside, so the stored form matches _deBuffs.
            DeBuffJsons.Add(deBuff.ToJson());
        }
        else
        {
            buff.Strength = deBuff.Strength;
            UpdateDeBuffJson(deBuff);
        }
    }
    /// <summary>
    /// 更新json
    /// </summary>
    /// <param name="vo"></param>
    private void UpdateDeBuffJson(DeBuffVo vo)
    {
        //移除
        for (var i = DeBuffJsons.Count - 1; i >= 0; i--)
        {
            // Searches from the end and removes only the first match found, then appends the new
            // JSON, so the entry moves to the end.
            var buff = JsonSerializer.Deserialize<DeBuffVo>(DeBuffJsons[i]);
            if (buff.DeBuffName == vo.DeBuffName)
            {
                DeBuffJsons.RemoveAt(i);
                break;
            }
        }
        //更新
        DeBuffJsons.Add(vo.ToJson());
    }


    public (DeBuffVo, bool) GetDeBuffByName(DeBuffName deBuffName,float strength)
    {
        foreach (var deBuff in _deBuffs)
        {
            if (deBuff.DeBuffName == deBuffName)
            {
                // Equal strength counts as not stronger, so the caller is told not to add it.
                if (deBuff.Strength >= strength)
                {
                    return (deBuff,false);
                }
                return (deBuff,true);
            }
        }
        // No debuff of that name exists, so the caller may add it.
        return (null,true);
    }

    /// <summary>
    /// 应用减益
    /// </summary>
    /// <param name="enemy"></param>
    public void ApplyDeBuff(BaseEnemy enemy)
    {
        foreach (var deBuff1 in _deBuffs)
        {
            // On every call a new debuff object is built from each stored entry and handed to the
            // enemy.
            var deBuff = DeBuffUtil.CreateDeBuff(deBuff1);
            enemy.AddDeBuff(deBuff);
        }
    }
}
