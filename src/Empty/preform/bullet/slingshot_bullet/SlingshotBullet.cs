/*
 * A bullet whose hit on a Flying enemy applies the weapon's debuff plus a tenfold-damage hit,
 * while other enemy types get the base hit handling.
 */
using Empty.preform.enemy;
using Empty.preform.hit_text;
using Godot;

namespace Empty.preform.bullet.slingshot_bullet;

public partial class SlingshotBullet : BaseBullet
{
    public static readonly string Path = "res://preform/bullet/slingshot_bullet/SlingshotBullet.tscn";

    protected override string GetResPath() => Path;
    protected override string HitAudio { get; set; } = "res://assets/audio/bullet/attackhit1.wav";

    protected override void BulletHit(BaseEnemy enemy)
    {
        // 如果命中目标是召唤单位 则会有额外效果
        if (enemy.EnemyType == EnemyTypes.Flying)
        {
            // 附加减益效果
            Weapon.ApplyDeBuff(enemy);
            // 造成额外伤害
            var bulletDamage = Weapon.GetDamage();
            // Only the first tuple element is scaled, so damage 5 becomes 50; the tuple then goes
            // straight to Hit, bypassing base.BulletHit.
            bulletDamage.Item1 *= 10;
            enemy.Hit(bulletDamage);
        }
        else
        {
            base.BulletHit(enemy);
        }
    }
}
