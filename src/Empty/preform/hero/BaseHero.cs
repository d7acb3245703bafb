/*
 * Moves a hero toward enemies and attacks them through an AnimationTree state machine. Every half
 * second, when not attacking and once Init has supplied a weapon, it asks the weapon for a random
 * enemy and heads toward it; _Process moves it each frame and switches to idle once it is within 2
 * units. When an enemy area overlaps, it stops looking for enemies and replays random attack
 * states on a timer until that enemy emits Death. Sprite signals call Shoot on frame 2 of an
 * attack animation and AttackEnd when one finishes. _Ready reads AttackAnimations and AttackSpeed,
 * so subclasses must provide them by then.
 */
using Godot;
using Empty.preform.enemy;
using Empty.preform.weapon;
using System.Collections.Generic;

namespace Empty.preform.hero;

public partial class BaseHero : Area2D
{
    /// <summary>
    /// Names of attack states in the AnimationTree, also used to build blend_position paths; must
    /// not be empty because GetAttackAnimation indexes into it.
    /// </summary>
    protected virtual List<string> AttackAnimations { get; set; }
    protected virtual float Damage { get; set; }
    protected virtual float AttackSpeed { get; set; }

    // ANIMATION
    protected AnimatedSprite2D Sprite;
    private AnimationTree _animationTree;
    private AnimationNodeStateMachinePlayback _stateMachine;
    private Timer _attackTimer;
    private bool _isAttacking;

    // BaseHero
    private float _speed;
    private Vector2 _targetPosition;
    private Vector2 _direction;
    private bool _isMoving;
    private BaseWeapon _weapon;
    private Timer _enemyTimer;

    public void Init(BaseWeapon weapon)
    { 
        _weapon = weapon;
    }
    public override void _Ready()
    {
        base._Ready();
        _attackTimer = new();
        // A higher AttackSpeed gives a shorter interval: AttackSpeed 5 gives 10 / 5 = 2 seconds
        // between Attack calls.
        _attackTimer.WaitTime = 10 / AttackSpeed;
        _attackTimer.Connect("timeout", Callable.From(Attack));
        AddChild(_attackTimer);

        
        _enemyTimer = new();
        _enemyTimer.WaitTime = 0.5f;
        _enemyTimer.Autostart = true;
        _enemyTimer.Connect("timeout", Callable.From(EnemyCheck));
        AddChild(_enemyTimer);

        Sprite = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
        Sprite.Connect("frame_changed", Callable.From(On_animated_frame_changed));
        Sprite.Connect("animation_finished", Callable.From(AnimationFinished));
        _animationTree = GetNode<AnimationTree>("AnimationTree");
        _stateMachine = (AnimationNodeStateMachinePlayback) _animationTree.Get("parameters/playback");

        _targetPosition = GlobalPosition;
    } 

    public override void _Process(double delta)
    {
        base._Process(delta);

        // The 2-unit tolerance is needed because a step of direction * speed * delta rarely lands
        // exactly on the target.
        if (GlobalPosition.DistanceTo(_targetPosition) < 2 && _isMoving)
        {
            _isMoving = false;
            _stateMachine.Travel("idle");
            return;
        }

        if (_isMoving)
        {
            // The direction is fixed when MoveToTarget runs and is not recomputed here; the next
            // EnemyCheck, every 0.5 s, sets a new one.
            GlobalPosition += _direction * _speed * (float) delta;
            _stateMachine.Travel("walk");
        }
    }

    private void EnemyCheck()
    {
        if (_isAttacking || _weapon == null)
        {
            return;
        }

        BaseEnemy enemy = _weapon.GetRandomEnemy();
        
        if (enemy == null)
        {
            return;
        }

        MoveToTarget(enemy.GlobalPosition);
    }

    protected virtual void Attack()
    {
        _stateMachine.Travel(GetAttackAnimation());
    }

    public void MoveToTarget(Vector2 target)
    {
        _isMoving = true;
        _direction = GlobalPosition.DirectionTo(target);
        _targetPosition = target;
        // Runs after _direction is updated so the idle, walk and attack states all face the new
        // heading.
        SetState();
    }

    private void SetState()
    {
        _animationTree.Set("parameters/idle/blend_position", _direction);
        _animationTree.Set("parameters/walk/blend_position", _direction);
        foreach (var path in AttackAnimations)
        {
            _animationTree.Set("parameters/" + path + "/blend_position", _direction);
        }
    }

    private void OnAreaEntered(Area2D area)
    {
        if (area is BaseEnemy enemy)
        {
            if (_isAttacking)
            {
                return;
            }

            // Polling stops so the hero does not walk off mid-fight; the Death handler below
            // restarts it.
            _enemyTimer.Stop();
            _isAttacking = true;
            _stateMachine.Travel(GetAttackAnimation());
            _attackTimer.Start();
            // A new connection is made for each enemy that starts an attack; its lambda returns
            // the hero to idle and resumes polling.
            enemy.Connect(BaseEnemy.SignalName.Death, Callable.From(() => {
                _attackTimer.Stop();
                _stateMachine.Travel("idle");
                _isAttacking = false;
                _enemyTimer.Start();
            }));
        }
    }

    private void AnimationFinished()
    {
        // Any sprite animation whose name contains "attack" counts, whatever its direction suffix.
        if (Sprite.Animation.ToString().Contains("attack"))
        {
            AttackEnd();
        }
    }

    private void On_animated_frame_changed()
    {
        // Frame 2 is the third frame, since frames count from zero.
        if (Sprite.Animation.ToString().Contains("attack") && Sprite.Frame == 2)
        {
            Shoot();
        }
    }

    protected virtual void Shoot()
    {
        GD.Print("shoot");
    }

    protected virtual void AttackEnd()
    {
        GD.Print("attack end");
    }

    public override void _Input(InputEvent @event)
    {
        base._Input(@event);

        @event.IsActionPressed("click");
    }

    private string GetAttackAnimation()
    {
        // Both bounds are inclusive, so with three names the index ranges from 0 to 2.
        return AttackAnimations[GD.RandRange(0, AttackAnimations.Count - 1)];
    }

    public bool IsAttacking()
    {
        return _isAttacking;
    }
}
