/*
 * Circular Area2D that tracks the enemy areas inside its radius, draws a faint circle of that
 * radius, and can own a second, wider reload range. InitSize must run first to set the collision
 * shape and optionally create the reload range; UpdateRange then animates growth. Enemies are kept
 * in entry order and removed when they leave or raise Death.
 */
using Empty.preform.enemy;
using Empty.preform.weapon.attack_reload_range;
using Godot;
using System.Collections.Generic;

namespace Empty.preform.weapon.attack_range;

public partial class AttackRange : Area2D
{
    [Signal]
    public delegate void EnemyEnterEventHandler(BaseEnemy enemy);

    [Export] private CollisionShape2D _rangeShape;
    private readonly List<BaseEnemy> _enemies = new();
    private float _radius = 10;
    private float _reloadLimit = 15; //填装范围偏移量
    private AttackReloadRange _attackReloadRange;
    private PackedScene _scene =
        GD.Load<PackedScene>("res://preform/weapon/attack_reload_range/AttackReloadRange.tscn");

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="radius">范围半径</param>
    /// <param name="pos">位置</param>
    /// <param name="reload">是否添加装填范围</param>
    public void InitSize(float radius, Vector2 pos, bool reload = false)
    {
        _radius = radius;
        Position = pos;
        _rangeShape.SetShape(new CircleShape2D { Radius = _radius });

        if (reload)
        {
            _attackReloadRange = _scene.Instantiate<AttackReloadRange>(PackedScene.GenEditState.Disabled);
            // The reload range extends 15 units past the attack radius, so a radius of 100 gives
            // 115; UpdateRange keeps the same offset.
            _attackReloadRange.InitSize(radius + _reloadLimit);
            AddChild(_attackReloadRange);
        }
    }

    /// <summary>
    /// 待装填区域加长动画
    /// </summary>
    public void UpdateRange(float radius)
    {
        var startRadius = _radius;
        var tween = CreateTween();
        // Only the drawn circle follows the tween each frame. The collision shape keeps the old
        // radius until Finished sets it, so detection changes in one step after 0.5 seconds.
        tween.TweenMethod(Callable.From<float>(t =>
        {
            _radius = t;
            QueueRedraw();
        }), startRadius, radius, 0.5f);

        tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
        tween.Finished += () =>
        {
            _radius = radius;
            _rangeShape.SetShape(new CircleShape2D { Radius = _radius });
        };

        _attackReloadRange?.UpdateRange(radius + _reloadLimit);
    }

    /// <summary>
    /// 获取可装填数量
    /// </summary>
    /// <returns></returns>
    public int GetReloadEnemiesCount()
    {
        // -1 means no reload range was created, which is distinct from a count of zero.
        return _attackReloadRange == null ? -1 : _attackReloadRange.GetEnemyCount();
    }


    public override void _Draw()
    {
        base._Draw();
        DrawCircle(Vector2.Zero, _radius, new Color(1, 1, 1, 0.03f)); // 半透明白色
    }

    /// <summary>
    /// 获取范围内第一个敌人
    /// </summary>
    /// <returns></returns>
    public BaseEnemy? GetFirstEnemy()
    {
        // The first enemy is the earliest to enter among those still tracked.
        return _enemies.Count == 0 ? null : _enemies[0];
    }

    /// <summary>
    /// 获取范围内全部敌人
    /// </summary>
    /// <returns></returns>
    public List<BaseEnemy> GetAllEnemies()
    {
        // Returns the live internal list, so callers see later additions and removals.
        return _enemies;
    }


    private void on_area_entered(Area2D area)
    {
        if (area is BaseEnemy enemyarea)
        {
            EmitSignal(SignalName.EnemyEnter, enemyarea);
            _enemies.Add(enemyarea);
            // Subscribing lets a dying enemy be dropped from the list even if it never raises an
            // exit.
            enemyarea.Death += EnemyDie;
        }
    }

    private void on_area_exited(Area2D area)
    {
        if (area is BaseEnemy enemyarea)
        {
            _enemies.Remove(enemyarea);
            enemyarea.Death -= EnemyDie;
        }
    }

    private void EnemyDie(BaseEnemy enemy)
    {
        _enemies.Remove(enemy);
    }
}
