/*
 * A weapon with no attack of its own. On activation it builds one wormhole bullet from a preloaded
 * scene, links it to the weapon, centres it and adds it as a child. It unlocks after 200 laser
 * cannon kills or by the base rule.
 */
namespace Empty.preform.weapon.wormhole;

using bullet.wormhole_bullet;
using global_node.game_data;
using global_node.weapon_node;
using Godot;
using util;

/// <summary>
/// 虫洞武器
/// </summary>
public partial class Wormhole : BaseWeapon
{
    // 场景路径
    public static readonly string Path = "res://preform/weapon/wormhole/Wormhole.tscn";

    // 武器名称
    public override WeaponNames WeaponName { get; set; } = WeaponNames.Wormhole;

    // 描述
    public override string Describe { get; set; } = "将敌人传送至出生地,一个敌人只会被传送一次";

    // 星级描述
    public override string StarDescribe { get; set; } = "对敌人造成1/4最大生命值伤害";
    
    // 子弹场景
    private PackedScene _bulletScene = (PackedScene)GD.Load("res://preform/bullet/wormhole_bullet/WormholeBullet.tscn");
    
    // 武器解锁条件描述
    public override string UnlockCondition { get; set; } = "使用激光炮杀死200敌人";
    
    // 虫洞子弹
    private WormholeBullet _bullet;

    // 重写激活方法
    public override void Activation()
    {
        base.Activation();
        // Each activation makes a new instance; the field keeps only the latest one.
        _bullet = _bulletScene.Instantiate<WormholeBullet>();
        // Half the weapon's size puts the bullet at its centre; for example, a size of 64x64 gives
        // (32, 32).
        _bullet.Position = Size / 2;
        // The bullet is tied to this weapon before AddChild puts it in the scene tree.
        _bullet.InitBullet(this);
        AddChild(_bullet);
    }

    // 重写解锁武器
    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // A count of 200 or more laser cannon kills short-circuits past the base unlock check.
        return StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.LaserCannon) >= 200 || base.UnlockWeapon(gameData, vector);
    }
}
