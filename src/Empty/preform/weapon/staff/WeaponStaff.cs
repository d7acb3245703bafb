/*
 * Defines the staff weapon: its stat defaults and limits, its descriptive text, an attack that
 * wobbles the sprite and fires a staff bullet, and an unlock rule. Attack runs the base attack
 * first, then the sprite tween, then has GlobalBulletNode create the bullet, passing this weapon,
 * the shoot marker's position and the target.
 */
using Godot;
using Empty.preform.bullet.staff_bullet;
using Empty.preform.global_node.weapon_node;
using Empty.preform.global_node.game_data;
using Empty.preform.weapon.util;

namespace Empty.preform.weapon.staff
{
    public partial class WeaponStaff : BaseWeapon
    {
        public static string Path = "res://preform/weapon/staff/WeaponStaff.tscn";

        public override WeaponNames WeaponName { get; set; } = WeaponNames.Staff;

        public override float AttackRangeLimit { get; set; } = 110;
        public override int AttackSpeedLimit { get; set; } = 20;
        public override int BounceLimit { get; set; } = 3;

        public override float Damage { get; set; } = 2f;
        public override float AttackRange { get; set; } = 85f;
        public override int AttackSpeed { get; set; } = 10;

        public override string Describe { get; set; } = "对敌人造成持续伤害";
        public override string StarDescribe { get; set; } = "攻击结束时会产生一团球形闪电 对敌人造成持续伤害 持续2秒";

        public override string UnlockCondition { get; set; } = "使用20次蓝宝石";

        protected override void Attack(Vector2 target)
        {
            base.Attack(target);

            // Swings the sprite from -10 to 10 degrees over 0.1 seconds and plays this twice, so
            // the wobble lasts 0.2 seconds.
            CreateTween().SetLoops(2).TweenProperty(AnimatedSprite, "rotation_degrees", 10, 0.1f).From(-10);

            GlobalBulletNode.CreateBullet(StaffBullet.Path, this, ShootMarker2D.GlobalPosition, target, MaxBounces);
        }

        public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
        {
            // Unlocks once the recorded kill count for the blue gem weapon reaches 20, so a count
            // of 19 stays locked.
            if (StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.GemBlue) >= 20) { return true; }

            return false;
        }
    }
}
