/*
 * Staff projectile that, on hitting an enemy, applies its weapon's debuff and a damage-over-time
 * debuff. For star weapons it also spawns a StaffStar at the hit point, and the star is attached
 * to the global bullet node one step later through a deferred call.
 */
using Empty.preform.deBuff;
using Empty.preform.enemy;
using Empty.preform.weapon.staff.staff_star;
using Godot;

namespace Empty.preform.bullet.staff_bullet
{
    public partial class StaffBullet : BaseBullet
    {
        
        protected override float Speed { get; set; } = 120f;
        
        protected override string HitAudio { get; set; } = "res://assets/audio/bullet/staff_hit.wav";

        protected override void BulletHit(BaseEnemy enemy)
        {
            Weapon.ApplyDeBuff(enemy);
            var damageDeBuff = new DamageDeBuff();
            // The debuff key is this bullet's RID text, so each bullet object gets its own key;
            // the damage is the first item of the weapon's damage tuple.
            damageDeBuff.InitBuff(GetRid().ToString(), 1.5F, Weapon.GetDamage().Item1, 0.5f);
            damageDeBuff.WeaponName = Weapon.WeaponName;
            enemy.AddDeBuff(damageDeBuff);
            if (Weapon.IsStar())
            {
                var resource = GD.Load<PackedScene>("res://preform/weapon/staff/staff_star/StaffStar.tscn");
                var staffStar = resource.Instantiate<StaffStar>();
                staffStar.GlobalPosition = GlobalPosition;
                staffStar.SetDamage(GlobalBulletNode, Weapon.Damage);
                CallDeferred(MethodName.AddChildToGlobalBulletNode, staffStar);
            }
        }
        
        public static readonly string Path = "res://preform/bullet/staff_bullet/StaffBullet.tscn";

        protected override string GetResPath() => Path;

        private void AddChildToGlobalBulletNode(Node node)
        {
            // The node can be freed between when the deferred call is queued and when it runs, so
            // the add is skipped in that case.
            if (GodotObject.IsInstanceValid(GlobalBulletNode))
                GlobalBulletNode.AddChild(node);
        }
    }
}
