/*
 * Configures a two-round weapon and overrides its firing, reloading, star upgrade and unlock
 * check. Attack runs the base attack before aiming and spawning a BigGoobBullet. Reload queues one
 * tween cycle per missing round and hands control back through ReloadFinished once every cycle has
 * played.
 */
using Godot;
using Empty.preform.bullet.big_goob;
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;

namespace Empty.preform.weapon.big_goob;

public partial class BigGoob : BaseWeapon
{

    #region 静态属性

    public static string Path { get; set; } = "res://preform/weapon/big_goob/BigGoob.tscn";

    #endregion

    #region 主信息属性

    public override WeaponNames WeaponName { get; set; } = WeaponNames.BigGoob;

    public override string Describe { get; set; } = "打出子弹会爆炸";

    public override string StarDescribe { get; set; } = "提升换弹速度与弹夹容量";

    public override float AttackRangeLimit { get; set; } = 120;

    public override int AttackSpeedLimit { get; set; } = 20;

    public override int BounceLimit { get; set; }

    public override float AttackRange { get; set; } = 100;

    public override float Damage { get; set; } = 50;
    public override int AttackSpeed { get; set; } = 5;
    public override int BulletCapacity { get; set; } = 2;

    public override string UnlockCondition { get; set; } = "使用随机模式击败boss";

    #endregion

    #region 重写父类函数

    protected override void Attack(Vector2 target)
    {
        // The base attack runs before the sprite is aimed and the bullet is spawned.
        base.Attack(target);
        Sprite.LookAt(target);
        WeaponUtil.GunRecoil(Sprite, 15, 0.6f);
        // The bullet gets the current MaxBounces and leaves from the muzzle marker's global
        // position.
        GlobalBulletNode.CreateBullet(BigGoobBullet.Path, this, ShootMarker2D.GlobalPosition, target, MaxBounces);
        
    }



    public override void ActivateStar()
    {
        base.ActivateStar();
        BulletCapacity = 10;
    }

    protected override void Reload()
    {
        // The guard stops a second tween from being queued while one is still running.
        if (IsReloading)
            return;
        IsReloading = true;
        var center = Size / 2;
        int index = 0;
        var time = 0.2f;
        // There is one loop per missing round. For example, capacity 2 with 0 rounds left gives 2
        // loops.
        var tween = CreateTween().SetLoops(BulletCapacity-BulletCount);
        // Without the star, each loop opens with a 1 s wait and the step time halves to 0.1 s.
        // That is about 1.3 s per round, or 2.6 s for 2 rounds. With the star there is no wait and
        // 0.6 s per round.
        if (!IsStar())
        {
            tween.TweenInterval(1);
            time *= 0.5f;
        }
        tween.TweenProperty(Sprite, "position", center + new Vector2(6, 0), time).From(center);
        tween.TweenProperty(Sprite, "position", center, time);
        tween.TweenCallback(Callable.From(() =>
        {
            Sprite.Rotation = 0;
            AudioReload?.Play();
            // The label counts up from 1 on each loop, whatever the starting BulletCount was.
            BulletCountLabel.Text = (++index).ToString();
        }));
        tween.TweenInterval(time);
        tween.Finished += ReloadFinished;

    }

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {

        // This returns true only for the Random mode at level 10 with vector set. Otherwise the
        // base rule decides.
        if ((gameData.CurrentGameModel == GameModel.Random && gameData.GetGameLevel() == 10) && vector)
        {
            return true;
        }

        return base.UnlockWeapon(gameData, vector);
    }
    #endregion
}
