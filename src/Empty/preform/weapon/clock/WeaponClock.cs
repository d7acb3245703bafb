/*
 * Defines a weapon that, once activated, keeps slowing enemies inside its attack range and, after
 * its star upgrade, also damages all of them on each shot. Activation starts a one-second timer
 * for the slow, and ActivateStar adds a shoot timer that drives AttackCheck and Attack. Unlocking
 * depends on stone-factory kills.
 */
using Godot;
using System.Collections.Generic;
using System.Linq;
using Empty.preform.deBuff;
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;

namespace Empty.preform.weapon.clock;

public partial class WeaponClock : BaseWeapon
{
    public static string Path = "res://preform/weapon/clock/WeaponClock.tscn";

    public override WeaponNames WeaponName { get; set; } = WeaponNames.Clock;
    public override float AttackRangeLimit { get; set; } = 100f;
    public override float AttackRange { get; set; } = 70f;
    public override int AttackSpeedLimit { get; set; }
    public override int BounceLimit { get; set; }
    /// <summary>
    /// Damage stays zero until ActivateStar sets it to 1.
    /// </summary>
    public override float Damage { get; set; }
    public override int AttackSpeed { get; set; } = 10;
    public override string Describe { get; set; } = "对周围敌人造成减速效果";
    public override string StarDescribe { get; set; } = "对敌人造成伤害";
    public override string UnlockCondition { get; set; } = "使用石头炸死10个敌人";

    [Export] private GpuParticles2D _slowParticles;

    [Export] private GpuParticles2D _hitParticles;

    public override void Activation()
    {
        base.Activation();
        AttackSpeedLimit = 30;
        _slowParticles.Emitting = true;
        AnimatedSprite.Play("reload");
        // Applies the slow once right away, since the timer's first timeout only comes after one
        // second.
        AddSlowDeBuff();
        // 添加一个定时器，每秒添加一次减速效果
        Timer timer = new Timer();
        timer.WaitTime = 1;
        timer.Autostart = true;
        // The timer repeats by default, so enemies in range get a fresh slow each second while it
        // stays in the tree.
        timer.Connect("timeout", Callable.From(AddSlowDeBuff));
        AddChild(timer);
    }

    public override void ActivateStar()
    {
        base.ActivateStar();
        _hitParticles.Emitting = true;
        Damage = 1;
        ShootTimer = new Timer();
        ShootTimer.OneShot = false; // 设置为循环
        ShootTimer.Autostart = true; // 自动启动
        ShootTimer.Connect("timeout", Callable.From(AttackCheck)); // 连接到 AttackCheck 方法
        AddChild(ShootTimer); // 添加子节点
        UpdateAttackSpeed(AttackSpeed);
    }


    protected override void Attack(Vector2 target)
    {
        base.Attack(target);
        //获取附近所有的敌人
        List<BaseEnemy> enemies = AttackRangeNode.GetAllEnemies();
        // Loops over a copy, so the loop is unaffected if the range's list changes while hits are
        // applied.
        foreach (var enemy in enemies.ToList())
        {
            // Each hit that returns true adds one to this weapon's kill count.
            if (enemy.Hit(GetDamage()))
            {
                GlobalGameData.GetUserData().UpdateKillCount(WeaponName, 1);
            }
        }
    }

    private void AddSlowDeBuff()
    {
        // 获取周围的敌人
        List<BaseEnemy> enemies = AttackRangeNode.GetAllEnemies();
        // 在周围的敌人buff 上添加slow deBuff
        if (enemies.Count > 0)
        {
            foreach (var enemy in enemies)
            {
                // Each enemy gets its own debuff instance rather than sharing one.
                SlowDeBuff slowDeBuff = new SlowDeBuff();
                slowDeBuff.InitBuff("clock_slow", 1, 5, 0);
                enemy.AddDeBuff(slowDeBuff);
            }
        }
    }
 

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // Example: 10 or more stone-factory kills unlock it at once, while 9 leaves the decision
        // to the base rule.
        if (StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.StoneFactory) >= 10)
        {
            return true;
        }

        return base.UnlockWeapon(gameData, vector);
    }
}
