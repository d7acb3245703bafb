/*
 * Rolls a damage bonus once when the node is ready, then on use applies it to every weapon the
 * weapon node currently holds. The same rolled value also drives the description suffix and the
 * price.
 */
using Empty.preform.util;
using Godot;

namespace Empty.preform.player_skill.skills.skill_attack
{
    public partial class SkillAttack : BaseSkill
    {
        private int _power;
        private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
            {1, 5000},
            {2, 2500},
            {3, 1000},
        };

        public override string SkillName { get; set; }
        protected override string SkillDescription { get; set; }
        protected override int SkillMoneyCost { get; set; }
        public override int AppearLevel { get; set; }
        public override int Weight { get; set; }

        public override void _Ready()
        {
            base._Ready();

            // Rolled once per instance, so the description, the cost and the applied bonus all use
            // the same value.
            _power = (int)MathUtil.SelectByWeight(_powerDict);
        }

        protected override bool SkillUse()
        {
            int updateCount = 0;

            foreach (var weapon in WeaponNode.GetCurrentWeapons())
            {
                if (weapon.UpdateDamage(_power) > 0)
                {
                    updateCount++;
                }
            }

            // Use fails and shows a tip when no weapon returned a positive result from
            // UpdateDamage, and also when there are no weapons.
            if (updateCount == 0)
            {
                GameData.ShowTips("没有可用的武器");
                return false;
            }

            return true;
        }

        public override string GetSkillDescription()
        {
            return SkillDescription + _power;
        }

        public override int GetMoneyCost()
        {
            // The price scales with the roll: for example, power 3 costs three times
            // SkillMoneyCost.
            return SkillMoneyCost * _power;
        }
    }
}
