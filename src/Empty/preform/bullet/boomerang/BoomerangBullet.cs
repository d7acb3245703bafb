/*
 * Flies a boomerang bullet out and back to its start point, then hides it, stops its looping sound
 * and emits ComeBack. InitBullet shows it and turns on movement and monitoring. _Process moves it
 * and ends the outward flight by elapsed time, or by distance when the weapon is star. BulletDeath
 * tweens it home once. Enemy overlaps can redirect it toward random enemies until MaxBounces is
 * exceeded. In star mode, enemies also take damage when they leave its area.
 */
using Empty.preform.audio_play;
using Empty.preform.enemy;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.bullet.boomerang;

/// <summary>
/// 回旋镖子弹
/// </summary>
public partial class BoomerangBullet : BaseBullet
{
    protected override float AliveTime { set; get; } = 2;
    protected override float Speed { set; get; } = 150;
    protected override string HitAudio { set; get; } = "res://assets/audio/bullet/boomerang_hit.wav";

    protected override string GetResPath() => "res://preform/bullet/boomerang/BoomerangBullet.tscn";
    
    /// <summary>
    /// 回旋结束信号
    /// </summary>
    [Signal]
    public delegate void ComeBackEventHandler();
    
    /// <summary>
    /// 音频播放器
    /// </summary>
    [Export] private AudioStreamPlayer2D _audio;

    /// <summary>
    /// 子弹初始位置
    /// </summary>
    private Vector2 _startPos;
    /// <summary>
    /// 弹射阶段的时间
    /// </summary>
    private float _spanTime;
    /// <summary>
    /// 是否正在回旋
    /// </summary>
    private bool _comeBacking = false;
    /// <summary>
    /// 弹射次数
    /// </summary>
    private int _bounceCount;
    
    /// <summary>
    /// The bullet stays hidden, still and not detecting overlaps until InitBullet enables it.
    /// </summary>
    public override void _Ready()
    {
        base._Ready();
        
        Hide();
        SetProcess(false);
        SetDeferred(Area2D.PropertyName.Monitoring, false);
    }

    public override void _Process(double delta)
    {
        // Speed is in pixels per second: with AttackSpeed 50, Speed is 200, so a 0.016 s frame
        // moves it 3.2 pixels.
        Position += Direction * Speed * (float)delta;

        if (!Weapon.IsStar())
        {
            // 判断是否存活时间已经结束
            if((float)Time.GetTicksMsec() - SpawnTime > AliveTime * 1000)
            {
                BulletDeath();
                return;
            }
        }
        else
        {
            // In star mode the timer is ignored and the outward flight ends once the bullet is
            // farther than AttackRange from where it started.
            var range = GlobalPosition.DistanceTo(_startPos);
            if (range > Weapon.AttackRange)
            {
                BulletDeath();
            }
        }
    }

    /// <summary>
    /// 回旋阶段开始
    /// </summary>
    private void BulletComeBack()
    {
        // Resetting here clears the count before the bullet is reused.
        _bounceCount = 0;
        Hide();
        SetDeferred(Area2D.PropertyName.Monitoring, false);
        
        EmitSignal(SignalName.ComeBack);
        
        _audio.Stop();
    }

    public override void BulletDeath()
    {
        // A hit during the flight home starts no second return.
        if (_comeBacking) return;
        // Set before the tween starts so later hits or range checks cannot start a second return.
        _comeBacking = true;
        // Stopping _Process keeps the frame movement from fighting the tween over position.
        SetProcess(false);

        var tween = CreateTween();
        if (Weapon.IsStar())
        {
            // In star mode the bullet pauses 0.5 s before returning, so its return takes 1 s
            // instead of 0.5 s.
            tween.TweenInterval(0.5);
        }
        // Monitoring stays on during the flight home, so enemies can still be hit on the way back.
        tween.TweenProperty(
                this, 
                "global_position", 
                _startPos,
                0.5)
            .SetEase(Tween.EaseType.InOut)
            .SetTrans(Tween.TransitionType.Sine);
        tween.TweenCallback(Callable.From(BulletComeBack));
    }

    public override void InitBullet(BaseWeapon weapon, Vector2 position, Vector2 target, int maxBounces = 0)
    {
        base.InitBullet(weapon, position, target, maxBounces);
        
        _startPos = position;
        // Clearing the flag lets BulletDeath run again for a reused bullet.
        _comeBacking = false;
        Show();
        SetProcess(true);
        SetPhysicsProcess(true);
        SetDeferred(Area2D.PropertyName.Monitoring, true);
        _audio.Play();

        // This replaces the default Speed of 150 on every launch.
        Speed = Weapon.AttackSpeed * 4;
    }

    protected override void OnAreaEntered(Area2D area)
    {
        if (area is BaseEnemy enemy)
        {
            AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
            BulletHit(enemy);

            if (MaxBounces > 0)
            {
                var randomEnemy = Weapon.GetRandomEnemy(enemy);
                
                if (randomEnemy is null)
                {
                    BulletDeath();
                    return;
                }

                // 计算下次射击方向
                Direction = (randomEnemy.GlobalPosition - GlobalPosition).Normalized();
                Rotation = Direction.Angle();

                // With MaxBounces 2, the first and second hits redirect the bullet, and the third
                // hit makes the count 3, which sends it home.
                _bounceCount += 1;
                
                // 超出最大弹射次数直接回收
                if (_bounceCount > MaxBounces)
                {
                    BulletDeath();
                }
            }
            else
            {
                // In star mode with no bounces, the bullet passes through enemies and keeps
                // flying.
                if (Weapon.IsStar())
                {
                    return;
                }
                
                BulletDeath();
            }
        }
    }

    private void _on_area_exited(Area2D area)
    {
        // In star mode, an enemy leaving the area takes damage and a debuff in addition to the hit
        // on entry.
        if (!Weapon.IsStar())
        {
            return;
        }
        
        if (area is BaseEnemy enemy)
        {
            enemy.Hit(Weapon.GetDamage());
            Weapon.ApplyDeBuff(enemy);
            AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
        }
    }
}
