/*
 * Grants a weapon a temporary attack bonus that is added when the skill is first attached and
 * subtracted again in ClearSkill. The bonus comes from the inspector or, when that is left at
 * zero, from a weighted roll in _Ready, which also sets the icon.
 */
using Empty.preform.util;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.player_skill.skills.skill_attack_temporary
{
    public partial class SkillAttackTemp : BaseSkill
    {
        [Export] private int _power;
        private Godot.Collections.Dictionary<Variant, int> _powerDict = new() {
            {1, 5000},
            {2, 2500},
            {3, 1000},
        };

        public override string SkillName { get; set; }
        protected override string SkillDescription { get; set; }
        protected override int SkillMoneyCost { get; set; }
        public override SkillType SkillUseType { get; set; }
        public override int Weight { get; set; }

        public override int AppearLevel { get; set; }

        public override void _Ready()
        {
            base._Ready();

            Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/1010.png");

            if (_power == 0) //说明_power没有值,没有初始化为在inspector上设置
            {
                _power = (int)MathUtil.SelectByWeight(_powerDict);
            }
        }

        public override string GetSkillDescription()
        {
            return SkillDescription + _power;
        }

        protected override void AddToWeapon(BaseWeapon baseWeapon)
        {
            base.AddToWeapon(baseWeapon);

            //暂时武器伤害,只能加成第一层-本层伤害增幅技能
            if (ClearLevel == 0)
            {
                // The ClearLevel guard makes the bonus apply only once; for example, attaching on
                // game level 4 sets ClearLevel to 6.
                ClearLevel = GameData.GetGameLevel() + 2;
                Weapon.UpdateTemporaryAttackDamage(_power);
            }
        }

        public override void ClearSkill()
        {
            // Negates exactly the amount added in AddToWeapon, so _power must not change between
            // attaching and clearing.
            Weapon.UpdateTemporaryAttackDamage(_power * -1);
            base.ClearSkill();
        }

        public override bool SkillCheck(BaseWeapon weapon)
        {
            if (weapon == null)
            {
                return false;
            }
            // Weapons with zero damage are rejected, so the bonus only goes to weapons that
            // already deal damage.
            if (weapon.Damage == 0)
            {
                return false;
            }
            return true;
        }
    }
}
