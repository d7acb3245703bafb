/*
 * Buff weapon that raises a target weapon to star level. The buff applies only while the target is
 * not already star; applying it activates star and then runs the base buff step. The weapon
 * unlocks once dagger kills reach 10, and otherwise falls back to the base unlock check.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon.star;
using Empty.preform.weapon.util;

namespace Empty.preform.weapon.star
{
	#nullable enable
	public partial class WeaponStar : BaseWeapon
	{
		public static string Path = "res://preform/weapon/star/WeaponStar.tscn";
		public override WeaponNames WeaponName { get; set; } = WeaponNames.Star;
		public override WeaponType WeaponType { get; set; } = WeaponType.Buff;
		public override string Describe { get; set; } = "提升武器至星级,激活武器技能";
		public override string UnlockCondition { get; set; } = "使用匕首击杀10个敌人";

		public override void BuffActivation(BaseWeapon target)
		{
			target.ActivateStar();
			base.BuffActivation(target);
		}

		public override bool BuffBeforeCheck(BaseWeapon target)
		{
			return !target.IsStar();
		}

		public override bool UnlockWeapon(GlobalGameData gameData, bool vector)
		{
			if (StatisticsUtil.GetWeaponKillCount(gameData, WeaponNames.Dagger) >= 10)
				return true;
			return base.UnlockWeapon(gameData, vector);
		}
	}
}
