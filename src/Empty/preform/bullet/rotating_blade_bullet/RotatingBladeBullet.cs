/*
 * A spinning blade that grows in when spawned, then either travels along a path through its
 * weapon's move points or stands still and damages enemies inside it on a timer. MoveBullet
 * switches between those two modes and runs both when the grow tween ends and through
 * UpdateMovePoint. InitBullet has to run before the tween finishes, because MoveBullet reads the
 * weapon.
 */
using System.Collections.Generic;
using System.Linq;
using Godot;
using Empty.preform.enemy;
using Empty.preform.global_node.bullet_node;
using Empty.preform.weapon.rotating_blade;
using Empty.preform.util;
using Empty.preform.bullet.blade_bullet;

namespace Empty.preform.bullet.rotating_blade_bullet;

public partial class RotatingBladeBullet : Node2D
{
    /// <summary>
    /// Enemies that entered while the blade stood still; each timer tick hits them, and they leave
    /// the list on exit or death.
    /// </summary>
    private readonly List<BaseEnemy> _enemies = new();

    [Export] private Timer? _timer;
    [Export] private Path2D? _path2D;
    [Export] private PathFollow2D? _pathFollow2D;
    [Export] private Area2D? _area2D;
    [Export] private AudioStreamPlayer2D? _shootAudio;
    [Export] private AudioStreamPlayer2D? _moveAudio;
    [Export] private AudioStreamPlayer2D? _rotatingAudio;
    private PackedScene _bulletScene = GD.Load<PackedScene>("res://preform/bullet/blade_bullet/BladeBullet.tscn");

    private bool _isMoving;
    private RotatingBlade? _weapon;
    private GlobalBulletNode? _globalBulletNode;

    public override void _Ready()
    {
        base._Ready();
        _globalBulletNode = GetNode<GlobalBulletNode>("/root/GlobalBulletNode");

        var tween = CreateTween();
        // t runs from 0 to 20 over one second, so the scale grows from 0 to 2.
        tween.TweenMethod(Callable.From<float>(t => Scale = new Vector2(t / 10, t / 10)), 0, 20, 1);
        tween.SetEase(Tween.EaseType.Out).SetTrans(Tween.TransitionType.Elastic);
        tween.Finished += MoveBullet;
    }

    public void InitBullet(RotatingBlade weapon)
    {
        _weapon = weapon;
        // The blade frees itself once its weapon leaves the tree.
        _weapon.TreeExited += QueueFree;
        _timer!.WaitTime = 0.8f;
        GlobalPosition = weapon.ShootMarker2D!.GlobalPosition;
    }

    public override void _Process(double delta)
    {
        if (!_isMoving) return;
        // Distance along the path grows by attack speed times 10 per second, e.g. attack speed 1.5
        // gives 15 units a second.
        _pathFollow2D!.Progress += _weapon!.GetCurrentAttackSpeed() * 10 * (float)delta;
    }

    public void UpdateMovePoint() => MoveBullet();

    private void MoveBullet()
    {
        // A path needs at least two points; with one or none the blade stays put and switches to
        // timed damage.
        if (_weapon!.MovePoint.Count > 1)
        {
            _path2D!.Curve.ClearPoints();
            foreach (var gun in _weapon.MovePoint.ToList())
                _path2D.Curve.AddPoint(ToLocal(gun.GlobalPosition + gun.Size / 2));
            _isMoving = true;
            _timer!.Stop();
            _moveAudio!.Play();
        }
        else
        {
            _isMoving = false;
            _pathFollow2D!.Progress = 0;
            _timer!.Start();
            _moveAudio!.Stop();
            _rotatingAudio!.Play();
        }
    }

    private void _on_area_entered(Area2D area)
    {
        if (area is BaseEnemy enemy)
        {
            enemy.Hit(_weapon!.GetDamage());
            _weapon.ApplyDeBuff(enemy);
            // While moving, enemies are hit on entry and again on exit instead of being tracked.
            if (!_isMoving)
            {
                _enemies.Add(enemy);
                enemy.Death += EnemyDie;
            }
        }
    }

    private void _on_area_exited(Area2D area)
    {
        if (area is BaseEnemy enemy)
        {
            if (_isMoving)
            {
                _weapon!.ApplyDeBuff(enemy);
                enemy.Hit(_weapon.GetDamage());
            }
            // An enemy tracked while the blade stood still is dropped on exit, moving or not.
            if (_enemies.Remove(enemy))
                enemy.Death -= EnemyDie;
        }
    }

    private void EnemyDie(BaseEnemy enemy) => _enemies.Remove(enemy);

    private void _on_timer_timeout()
    {
        // A copy is iterated because a hit can kill an enemy, whose Death event removes it from
        // the list.
        foreach (var enemy in _enemies.ToList())
        {
            if (IsInstanceValid(enemy))
            {
                _weapon!.ApplyDeBuff(enemy);
                enemy.Hit(_weapon.GetDamage());
            }
        }
    }

    public void ActivateStar()
    {
        // Autostart makes the timer begin once AddChild puts it in the tree, then it fires every
        // 1.8 seconds.
        var timer = new Timer { WaitTime = 1.8f, Autostart = true };
        timer.Connect("timeout", Callable.From(ShootBullet));
        AddChild(timer);
    }

    private void ShootBullet()
    {
        _shootAudio!.Play();
        // Eight blades 45 degrees apart cover a full circle; each target is one unit from the
        // centre in its direction.
        for (int i = 0; i < 8; i++)
        {
            _globalBulletNode!.CreateBullet(
                BladeBullet.Path,
                _weapon!,
                _area2D!.GlobalPosition,
                MathUtil.DegreesToDirection(45 * i).Normalized() + _area2D.GlobalPosition);
        }
    }
}
