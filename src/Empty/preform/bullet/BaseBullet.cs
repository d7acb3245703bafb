/*
 * Base for pooled projectiles: InitBullet activates a bullet, _Process moves it each frame until
 * its lifetime ends, and OnAreaEntered damages an enemy, then either redirects it or ends it.
 * BulletDeath hides and stops it and hands it back to GlobalBulletNode under the subclass's
 * resource path. _Ready must run before a hit or death, because those use the looked-up global
 * nodes.
 */
using Godot;
using Empty.preform.audio_play;
using Empty.preform.enemy;
using Empty.preform.global_node.bullet_node;
using Empty.preform.global_node.game_data;
using Empty.preform.weapon;

namespace Empty.preform.bullet;

public abstract partial class BaseBullet : Area2D
{
    protected virtual float AliveTime { get; set; } = 3f;
    protected virtual float Speed { get; set; } = 150f;

    private Vector2 _target;
    protected Vector2 Direction;
    protected float SpawnTime;
    protected abstract string HitAudio { get; set; }
    protected GlobalBulletNode GlobalBulletNode; // 全局子弹管理器
    protected BaseWeapon Weapon; // 子弹释放的武器
    protected GlobalGameData GlobalData;
    private int _bounceCount;
    protected int MaxBounces;

    public override void _Ready()
    {
        base._Ready();

        GlobalBulletNode = GetNode<GlobalBulletNode>("/root/GlobalBulletNode");
        GlobalData = GetNode<GlobalGameData>("/root/GlobalGameData");

        ZIndex = 3;
        Connect(SignalName.AreaEntered, Callable.From<Area2D>(area => OnAreaEntered(area)));
    }

    public override void _Process(double delta)
    {
        Position += Direction * Speed * (float)delta;
        // SpawnTime is in milliseconds and AliveTime in seconds; with the default 3 the bullet
        // dies 3000 ms after InitBullet.
        if (Time.GetTicksMsec() - SpawnTime > AliveTime * 1000) BulletDeath();
    }

    /**
     * 子弹碰撞到物体(子类根据实际情况扩展)
     * @param area 碰撞到的节点
     */
    protected virtual void OnAreaEntered(Area2D area)
    {
        if (area is not BaseEnemy enemy) return;
        
        AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
        BulletHit(enemy);

        // Each hit increments the count and the bullet dies once it exceeds MaxBounces, so
        // MaxBounces 2 lets it hit three enemies.
        if (MaxBounces > 0)
        {
            // The hit enemy is passed to GetRandomEnemy so the weapon can pick a different next
            // target.
            var randomEnemy = Weapon.GetRandomEnemy(enemy);
            if (randomEnemy != null)
                Direction = (randomEnemy.GlobalPosition - GlobalPosition).Normalized();
            else
                Direction = new Vector2(GD.RandRange(-100, 100), GD.RandRange(-100, 100)).Normalized();

            Rotation = Direction.Angle();

            _bounceCount++;
            if (_bounceCount > MaxBounces) BulletDeath();
        }
        else
        {
            BulletDeath();
        }
    }

    /** 击中生物处理 */
    protected virtual void BulletHit(BaseEnemy enemy)
    {
        // When Hit returns true, the kill is credited to the weapon's name; otherwise the weapon's
        // debuff is applied.
        if (enemy.Hit(Weapon.GetDamage()))
        {
            GlobalData.GetUserData().UpdateKillCount(Weapon.WeaponName, 1);
        }
        else
        {
            Weapon.ApplyDeBuff(enemy);
        }
    }

    /** 初始化子弹(子类根据实际情况扩展) */
    public virtual void InitBullet(BaseWeapon weapon, Vector2 position, Vector2 target, int maxBounces = 0)
    {
        Weapon = weapon;
        SpawnTime = Time.GetTicksMsec();
        GlobalPosition = position;

        // The position is set first so the direction is measured from the new spawn point.
        SetDirection((target - GlobalPosition).Normalized());
        _bounceCount = 0;
        MaxBounces = maxBounces;

        Show();
        SetProcess(true);
        // Monitoring is changed deferred because it cannot be changed directly during a physics
        // callback such as AreaEntered.
        SetDeferred("monitoring", true);
    }

    public virtual void BulletDeath()
    {
        SetDeferred("monitoring", false);
        Hide();
        SetProcess(false);
        // The resource path keys the pool, so the bullet is reused for the same bullet scene.
        GlobalBulletNode.RecycleBullet(GetResPath(), this);
    }

    protected abstract string GetResPath();

    public void SetAliveTime(float time)
    {
        AliveTime = time;
    }

    public void SetDirection(Vector2 direction)
    {
        Direction = direction;
        Rotation = Direction.Angle();
    }

    public Vector2 GetDirection() => Direction;
}
