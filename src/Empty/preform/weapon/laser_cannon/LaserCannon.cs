/*
 * Defines a weapon that, on each attack check, picks a random enemy and spawns a laser bullet in
 * that enemy's column. When starred, it adds two more lasers that start at two exported markers
 * and are set to move left and right. Activation also starts its particle effect. The weapon
 * unlocks after 500 kills with the Vector weapon, or by the base rule.
 */
using Empty.preform.bullet;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.util;
using Godot;

namespace Empty.preform.weapon.laser_cannon;

public partial class LaserCannon : BaseWeapon
{
    // 武器名称
    public override WeaponNames WeaponName { get; set; } = WeaponNames.LaserCannon;
    public static readonly string Path = "res://preform/weapon/laser_cannon/LaserCannon.tscn";

    // 武器信息
    public override string Describe { get; set; } = "发射一条竖直激光线";
    public override string StarDescribe { get; set; } = "额外生成两条激光,并向两边移动";

    // 武器属性

    public override int BounceLimit { get; set; } = 0;

    /// <summary>
    /// Attack speed starts at 5 with a ceiling of 10, and damage is 10 per laser. The attack check
    /// shown here never reads the range values.
    /// </summary>
    public override int AttackSpeedLimit { get; set; } = 10;
    public override float AttackRange { get; set; } = 0;
    public override float AttackRangeLimit { get; set; } = 0;
    public override float Damage { get; set; } = 10;
    public override int AttackSpeed { get; set; } = 5;


    /// <summary>
    /// Start point of the left-moving star laser. It is used without a null check, so it must be
    /// assigned in the scene.
    /// </summary>
    [Export]
    private Marker2D _maker2;

    /// <summary>
    /// Start point of the right-moving star laser, with the same assignment requirement as _maker2.
    /// </summary>
    [Export]
    private Marker2D _maker3;
    
    [Export]
    private GpuParticles2D _gpuParticles;
    private PackedScene _lineScene = GD.Load<PackedScene>("res://preform/bullet/laser/Laser.tscn");

    public override void Activation()
    {
        base.Activation();
        _gpuParticles.Emitting = true;
    }

    protected override void AttackCheck()
    {
        // Outside active play, no sound plays and no laser spawns.
        if (!GlobalGameData.IsGaming())
        {
            return;
        }

        var enemy = GetEnemyUtil.GetRandomEnemy(GlobalEnemyNode.GetAllEnemies());
        // With no enemies present, the method returns before the attack sound, so an empty field
        // stays silent.
        if (enemy == null)
        {
            return;
        }

        AudioAttack.Play();

        var line = _lineScene.Instantiate<bullet.laser.LaserBullet>();
        // Only the enemy's X is kept, and Y is set to 0. An enemy at (320, 540) gives a laser at
        // (320, 0).
        var pos = new Vector2(enemy.GlobalPosition.X, 0);

        line.InitBullet(this, pos, bullet.laser.LaserMoveType.None);
        GlobalBulletNode.AddBullet(line);

        // A starred weapon fires three lasers per attack: the targeted one plus the two side
        // lasers.
        if (IsStar())
        {
            var leftLine = _lineScene.Instantiate<bullet.laser.LaserBullet>();
            leftLine.InitBullet(this, _maker2.GlobalPosition, bullet.laser.LaserMoveType.Left);
            GlobalBulletNode.AddBullet(leftLine);

            var rightLine = _lineScene.Instantiate<bullet.laser.LaserBullet>();
            rightLine.InitBullet(this, _maker3.GlobalPosition, bullet.laser.LaserMoveType.Right);
            GlobalBulletNode.AddBullet(rightLine);
        }
    }

    // 解锁条件
    public override string UnlockCondition { get; set; } = "使用Vector冲锋枪杀死500敌人";

    public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
    {
        var killCount = StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Vector);
        // Unlocks at 500 or more recorded Vector kills.
        return killCount >= 500 || base.UnlockWeapon(gameData, vector);
    }
}
