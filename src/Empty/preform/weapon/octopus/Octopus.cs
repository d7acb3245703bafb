/*
 * Picks a random enemy as the target and fires one tentacle bullet at it. When the weapon is
 * starred, a looping tween fires two more tentacles, each at a freshly picked random enemy, so one
 * attack produces up to three tentacles. Activation also starts the sprite animation. The weapon
 * unlocks once the clock weapon has 50 kills; otherwise the base rule decides.
 */
using Empty.preform.bullet.tentacle;
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.octopus;

[ScriptPath("res://preform/weapon/octopus/Octopus.cs")]
public partial class Octopus : BaseWeapon
{
    public new static readonly string Path = "res://preform/weapon/octopus/Octopus.tscn";

    public override int BounceLimit { get; set; }
    public override WeaponNames WeaponName { get; set; } = WeaponNames.Octopus;
    public override string Describe { get; set; } = "召唤出一只触手攻击周边的敌人,造成伤害跟晕眩";
    public override string StarDescribe { get; set; } = "三只触手";
    public override int AttackSpeed { get; set; } = 5; //不可以修改
    public override int AttackSpeedLimit { get; set; } = 5; //不可以修改
    public override float AttackRange { get; set; } = 80;
    public override float AttackRangeLimit { get; set; } = 100;
    public override float Damage { get; set; } = 8;
    public override string UnlockCondition { get; set; } = "使用减速时钟杀死50个敌人";

    #region 攻击

    protected override BaseEnemy GetTargetEnemy()
    {
        return GetRandomEnemy(null);
    }

    protected override void Attack(Vector2 target)
    {
        base.Attack(target);
        GlobalBulletNode.CreateBullet(TentacleBullet.Path, this, Vector2.Zero, target, MaxBounces);
        if (IsStar())
        {
            // Two loops of a 0.2 second wait followed by a callback fire the extra tentacles at
            // about 0.2 s and 0.4 s after the first one.
            var tween = CreateTween().SetLoops(2);
            tween.TweenInterval(0.2f);
            tween.TweenCallback(Callable.From(() =>
            {
                var enemy = GetRandomEnemy(null);
                // Enemies may be gone by the time the delayed callback runs, so that tentacle is
                // skipped.
                if (enemy == null) return;
                GlobalBulletNode.CreateBullet(TentacleBullet.Path, this, Vector2.Zero, enemy.GlobalPosition, MaxBounces);
            }));
        }
    }

    public override void Activation()
    {
        base.Activation();
        AnimatedSprite.Play();
    }

    #endregion

    #region 解锁条件

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // Reaching 50 kills returns true at once, so the base unlock check is never reached.
        if (StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Clock) >= 50) return true;
        return base.UnlockWeapon(gameData, vector);
    }

    #endregion
}
