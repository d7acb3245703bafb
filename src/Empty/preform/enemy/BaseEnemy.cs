/*
 * Drives an enemy that walks toward a target point, stops to attack any building whose area it
 * enters, and dies when its health reaches zero. _Ready looks up three global nodes, scales health
 * by game level, wires the sprite and area signals, and adds a health bar as a child. Damage to a
 * building is dealt each time the "attack" animation loops, not on contact. Debuffs are kept one
 * per name and ticked every frame before movement.
 */
using System.Collections.Generic;
using Empty.preform.blood;
using Empty.preform.global_node.enemy_node;
using Empty.preform.build;
using Empty.preform.deBuff;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.gold_show_node;
using Empty.preform.hit_text;
using Godot;

namespace Empty.preform.enemy;

public partial class BaseEnemy : Area2D
{
    [Signal]
    public delegate void DeathEventHandler(BaseEnemy enemy);

    public virtual EnemyTypes EnemyType { get; set; } = EnemyTypes.Ground;
    /// <summary>
    /// Evaluated once per instance, giving each enemy its own fixed base speed, a whole number from
    /// 10 to 18.
    /// </summary>
    public virtual float BaseSpeed { get; } = GD.RandRange(10, 18);
    public float CurrentSpeed { get; set; } = 0;
    protected virtual float Health { get; set; } = GD.RandRange(10, 30);
    public float MaxHealth { get; set; } = 50;
    protected virtual int Damage { get; set; } = 10;
    protected virtual int Coin { get; set; } = 1;

    public AnimatedSprite2D Sprite;
    private readonly List<DeBuff> _activeBuffs = [];

    protected bool Walk = true;
    protected bool Alive = true;
    private bool _attacking;
    private GoldShowNode _goldShowNode;
    protected GlobalEnemyNode GlobalEnemyNode;
    protected GlobalGameData GameData;

    private Empty.preform.blood_bar.BloodBar _bloodBar;
    protected virtual float BloodBarOffsetY => -20f;

    private PackedScene _bloodBarScene = GD.Load<PackedScene>("res://preform/blood_bar/BloodBar.tscn");
    private Vector2 _spawnPosition = Vector2.Zero;


    private PackedScene _bloodScene =
        ResourceLoader.Load<PackedScene>("res://preform/blood/Blood.tscn");

    private Vector2 TargetPosition { get; set; } = Vector2.Zero;
    protected BaseBuild Target;

    public void InitEnemy(Vector2 position, Vector2 targetPosition)
    {
        _spawnPosition = position;
        TargetPosition = targetPosition;
        GlobalPosition = position;
    }
    public override void _Ready()
    {
        base._Ready();
        GlobalEnemyNode  = GetNode<GlobalEnemyNode>("/root/GlobalEnemyNode");
        GameData  = GetNode<GlobalGameData>("/root/GlobalGameData");
        _goldShowNode = GetNode<GoldShowNode>("/root/GoldShowNode");
        // Coin is taken from health before the level scaling, so the reward does not grow with
        // level: health 25 gives 10 coins, then at level 3 health becomes 25 + 2 * 25 * 0.5 = 50.
        Coin = (int)(Health * 0.4f);
        Health += (GameData.GetGameLevel() - 1) * Health * 0.5f;
        // MaxHealth follows the scaled health, so the field's initial 50 is always replaced.
        MaxHealth = Health;
        Sprite = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
        ZIndex = 2;
        CurrentSpeed = BaseSpeed;

        Sprite.Connect(AnimatedSprite2D.SignalName.AnimationFinished, Callable.From(OnAnimationFinished));
        Sprite.Connect(AnimatedSprite2D.SignalName.AnimationLooped, Callable.From(OnAnimationLoop));
        Connect(SignalName.AreaEntered, Callable.From((Area2D area) => OnAreaEntered(area)));

        _bloodBar = _bloodBarScene.Instantiate<Empty.preform.blood_bar.BloodBar>();
        _bloodBar.InitBlood(Health, 0, BloodBarOffsetY);
        AddChild(_bloodBar);
    }

    public override void _Process(double delta)
    {
        base._Process(delta);
        UpdateDeBuffs((float)delta);
        // MoveToward stops exactly at the target without overshooting, and the clamped speed keeps
        // a negative CurrentSpeed from moving the enemy backward.
        if (Walk && Alive) Position = Position.MoveToward(TargetPosition, (float)delta * GetCurrentSpeed());
    }

    private float GetCurrentSpeed()
    {
        return CurrentSpeed < 0 ? 0f : CurrentSpeed;
    }

    /// <summary>
    /// Returns true only for the hit that kills; hits on an already dead enemy return false, so a
    /// kill is reported once.
    /// </summary>
    public virtual bool Hit((float value, DamageType damageType) value)
    {
        if (!Alive) return false;
        Health -= value.Item1;
        _bloodBar.UpdateBlood(Health);
        GlobalEnemyNode.HitDamageText((int)value.Item1, GlobalPosition, value.Item2);
        GlobalEnemyNode.RandomShake(Sprite, 0.1f, 0.3f, new Color(5, 5, 5));
        if (Health <= 0)
        {
            Die();
            return true;
        }
        return false;
    }

    public void Healthing(float health)
    {
        if (!Alive) return;
        // Only the health before healing is checked against MaxHealth.
        if (Health >= MaxHealth) return;

        Health += health;

        _bloodBar.UpdateBlood(Health);
        GlobalEnemyNode.HitDamageText((int)health, GlobalPosition, DamageType.Health);
    }

    protected virtual void Die()
    {
        Alive = false;
        
        // Alive is cleared first so later hits, heals, area entries and animation callbacks are
        // ignored while the death animation plays.
        EmitSignal(SignalName.Death, this);
        // Monitoring is changed deferred because Godot rejects changing it directly inside a
        // physics or area signal callback.
        SetDeferred(Area2D.PropertyName.Monitoring, false);
        SetDeferred(Area2D.PropertyName.Monitorable, false);
        Walk = false;
        Sprite.Play("death");
        
        var blood = _bloodScene.Instantiate<Blood>();
        blood.InitBlood(GlobalPosition, BloodType.Small);
        GlobalEnemyNode.AddChild(blood);
        
        // Freeing is delayed one second so the death animation and gold display can show before
        // the node leaves the tree.
        GetTree().CreateTimer(1).Connect(SceneTreeTimer.SignalName.Timeout, Callable.From(QueueFree));
        _goldShowNode.ShowGold(GlobalPosition, Coin);
        GameData.AddKillCount();
    }

    protected virtual void OnAnimationFinished()
    {
        if (!Alive) return;
        // When an animation ends while attacking, attack restarts; otherwise the enemy resumes
        // walking.
        if (_attacking)
        {
            Sprite.Play("attack");
        }
        else
        {
            Walk = true;
            Sprite.Play("walk");
        }
    }

    private void OnAnimationLoop()
    {
        // Each loop of the attack animation is one strike; once the target is freed or null the
        // enemy drops back to walking.
        if (Sprite.GetAnimation() == "attack")
        {
            if (Target != null && IsInstanceValid(Target))
            {
                Target.Hit(Damage);
            }
            else
            {
                Sprite.Play("walk");
                Walk = true;
                _attacking = false;
            }
        }
    }

    protected virtual void OnAreaEntered(Area2D area)
    {
        if (!Alive) return;
        if (area is BaseBuild build)
        {
            Target = build;
            Walk = false;
            // The animation is switched only from walk, so any other animation that is playing is
            // not cut off.
            if (Sprite.Animation == "walk") Sprite.Play("attack");
            _attacking = true;
        }
    }

    public void AddDeBuff(DeBuff deBuff)
    {
        if (deBuff == null) return;

        // Debuffs are matched by BuffName, so a second one of the same name refreshes the existing
        // one and the incoming node is freed instead of stacking.
        var existing = _activeBuffs.Find(d => d.BuffName == deBuff.BuffName);

        if (existing != null)
        {
            existing.Refresh(deBuff.Strength);
            deBuff.QueueFree();
        }
        else
        {
            _activeBuffs.Add(deBuff);
            deBuff.Apply(this);
        }
    }

    private void UpdateDeBuffs(float delta)
    {
        // Walking backward lets RemoveAt run during the loop without skipping the next entry.
        for (var i = _activeBuffs.Count - 1; i >= 0; i--)
        {
            var buff = _activeBuffs[i];
            buff.Update(delta);

            if (buff.IsFinished())
            {
                _activeBuffs.RemoveAt(i);
                buff.Remove(this);
            }
        }
    }

    public float GetHealth()
    {
        return Health;
    }


    public Vector2 GetSpawnPosition()
    {
        return _spawnPosition;
    }
}
