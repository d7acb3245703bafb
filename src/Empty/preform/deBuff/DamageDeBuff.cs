using Empty.preform;
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.hit_text;

namespace Empty.preform.deBuff
{
	public partial class DamageDeBuff : DeBuff
	{
		/// <summary>
		/// The weapon whose kills this damage counts, if a weapon dealt it.
		/// </summary>
		public WeaponNames? WeaponName;

		protected override void OnTimerTimeout()
		{
			base.OnTimerTimeout();
			// A positive strength damages the enemy; zero or negative heals it by the absolute
			// value.
			if (Strength > 0)
			{
				if (Enemy.Hit((Strength, DamageType.Buff)) && WeaponName != null)
				{
					GetNode<GlobalGameData>("/root/GlobalGameData").GetUserData().UpdateKillCount(WeaponName.Value, 1);
				}
			}
			else
			{
				Enemy.Healthing(-Strength);
			}
		}
	}
}
