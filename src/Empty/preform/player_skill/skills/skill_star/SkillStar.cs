/*
 * Upgrades one weapon to star status. SkillCheck allows only a non-null weapon that is not already
 * star. AddToWeapon activates the star and then frees the skill node.
 */
using Godot;
using Empty.preform.weapon;

namespace Empty.preform.player_skill.skills.skill_star
{
	public partial class SkillStar : BaseSkill
	{

		public override string SkillName { get; set; } = "星级";

		protected override string SkillDescription { get; set; } = "提升一件武器至星级";
		protected override int SkillMoneyCost { get; set; } = 10;

		public override int Weight { get; set; } = 10;

		public override int AppearLevel { get; set; } = 8;

		public override SkillType SkillUseType { get; set; } = SkillType.Move;

		public override void _Ready()
		{
			base._Ready();
			this.Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/skill_star.png");
		}

		protected override void AddToWeapon(BaseWeapon baseWeapon)
		{
			// This override does not call base.AddToWeapon. It only activates the star on the
			// target.
			baseWeapon.ActivateStar();
			// The node is queued for deletion right after activation, so the skill is used up in a
			// single application.
			QueueFree();
		}

		public override bool SkillCheck(BaseWeapon weapon)
		{
			if (weapon == null || weapon.IsStar())
				return false;
			else
				return true;
		}
	}
}
