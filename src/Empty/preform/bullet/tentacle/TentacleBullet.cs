/*
 * Tentacle attack that appears at the target point instead of flying there. It damages and stuns
 * enemies it touches while its animation plays, and it returns itself to the global bullet pool
 * when the animation ends.
 */
using Empty.preform.deBuff;
using Empty.preform.enemy;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.bullet.tentacle;
/// <summary>
/// 触手子弹脚本
/// </summary>
public partial class TentacleBullet : BaseBullet
{
    [Export] private AnimatedSprite2D _animated;
    public static readonly string Path = "res://preform/bullet/tentacle/TentacleBullet.tscn";
    protected override string HitAudio { get; set; } = "res://assets/audio/bullet/tentacle.ogg";

    protected override string GetResPath() => Path;
    
    /// <summary>
    /// The position and maxBounces arguments are not used; the bullet is placed directly at target.
    /// </summary>
    public override void InitBullet(BaseWeapon weapon, Vector2 position, Vector2 target, int maxBounces = 0)
    {
        Weapon = weapon;
        SpawnTime = Time.GetTicksMsec();
        GlobalPosition = target;
        // 使能
        Show();
        SetProcess(true);
        SetDeferred("monitoring", true);
        // 播放动画
        _animated.Play("default",1,false);
    }

    // 命中敌人时造成伤害并使其眩晕
    protected override void BulletHit(BaseEnemy enemy)
    {
        base.BulletHit(enemy);
        var stunnedDeBuff = new StunnedDeBuff();
        // This fixed key is shared by every tentacle bullet, unlike the per-bullet key used by the
        // staff bullet.
        stunnedDeBuff.InitBuff("tentacle_stunned", 1.2f, 0, 0);
        enemy.AddDeBuff(stunnedDeBuff);
    }

    // 动画播放完毕后调用
    private void _on_animated_finished()
    {
        // 失能和隐藏
        SetDeferred("monitoring", false);
        Hide();
        SetProcess(false);
        // 回收子弹
        GlobalBulletNode.RecycleBullet(GetResPath(), this);
    }
    
    /// <summary>
    /// Left empty so calls to it do nothing; recycling happens only through _on_animated_finished.
    /// </summary>
    public override void BulletDeath()
    {

    }
}
