/*
 * Implements a rotating saw-blade weapon that owns one bullet object, which travels a route of
 * weapons kept in MovePoint. Activation creates and registers that bullet, builds the route, and
 * subscribes to the weapon-update signal. Every later change to the equipped weapons, or
 * activating the star, rebuilds the route through SortMovePoint and then has the bullet re-read
 * it. Activation must run before ActivateStar or UpdateWeapon, because both use _bullet.
 */
using System.Collections.Generic;
using System.Linq;
using Empty.preform.bullet.rotating_blade_bullet;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.rotating_blade;

public partial class RotatingBlade : BaseWeapon
{
    public override WeaponNames WeaponName { get; set; } = global_node.weapon_node.WeaponNames.RotatingBlade;
    public override int AttackSpeedLimit { get; set; } = 20;
    public override string Describe { get; set; } = "旋转锯片,多个之间可移动,攻速即移速";
    public override string StarDescribe { get; set; } = "可在所有武器之间移动,向四周发射子弹";
    public override float Damage { get; set; } = 10;
    public override int AttackSpeed { get; set; } = 10;
    public readonly List<BaseWeapon> MovePoint = new();
    private RotatingBladeBullet _bullet;
    private PackedScene _bulletScene = ResourceLoader.Load<PackedScene>($"res://preform/bullet/rotating_blade_bullet/RotatingBladeBullet.tscn");
    public override float AttackRange { get; set; }

    public static readonly string Path = "res://preform/weapon/rotating_blade/RotaingBlade.tscn";
    public override string UnlockCondition { get; set; } = "使用M1911手枪击杀120个敌人";


    public override void Activation()
    {
        ActivationDataChange();
        // A single bullet is created here and kept for the weapon's lifetime; later route changes
        // update this same instance.
        _bullet = _bulletScene.Instantiate<RotatingBladeBullet>();
        _bullet.InitBullet(this);
        GlobalBulletNode.AddBullet(_bullet);
        SortMovePoint();
        GlobalWeaponNode.Connect(global_node.weapon_node.GlobalWeaponNode.SignalName.WeaponUpdate,
            Callable.From((BaseWeapon weapon, string tag) => { UpdateWeapon(weapon, tag); }));
    }

    /// <summary>
    /// Without the star, the route holds only other RotatingBlade instances; with it, every other
    /// current weapon. If nothing qualifies, the list stays empty. Otherwise this blade is placed
    /// at both ends, as in [this, A, B, this].
    /// </summary>
    private void SortMovePoint()
    {
        MovePoint.Clear();
        foreach (var weapon in GlobalWeaponNode.GetCurrentWeapons().ToList())
        {
            if (weapon == this) continue;
            if (IsStar())
            {
                MovePoint.Add(weapon);
            }
            else if (weapon is RotatingBlade)
            {
                MovePoint.Add(weapon);
            }
        }

        if (MovePoint.Count == 0) return;
        MovePoint.Add(this);
        MovePoint.Insert(0, this);
    }

    public override void ActivateStar()
    {
        base.ActivateStar();
        _bullet.ActivateStar();
        // The route is rebuilt after the star is activated, then the bullet is told to reload it.
        SortMovePoint();
        _bullet.UpdateMovePoint();
    }

    private void UpdateWeapon(BaseWeapon weapon, string tag)
    {
        // Rebuilds only when the star is active or the changed weapon is a blade; the bullet
        // refreshes either way.
        if (IsStar())
        {
            SortMovePoint();
        }
        else if (weapon is RotatingBlade)
        {
            SortMovePoint();
        }

        _bullet.UpdateMovePoint();
    }

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        // Unlocks once the M1911 kill count reaches 150; otherwise the base check decides.
        if (StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.M1911) >= 150) return true;

        return base.UnlockWeapon(gameData, vector);
    }
}
