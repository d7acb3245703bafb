using Empty.preform;
using Empty.preform.enemy;
using Empty.preform.hit_text;

namespace Empty.preform.deBuff
{
	public partial class DamageDeBuff : DeBuff
	{
		protected override void OnTimerTimeout()
		{
			base.OnTimerTimeout();
			// A positive strength damages the enemy; zero or negative heals it by the absolute
			// value.
			if (Strength > 0)
			{
				Enemy.Hit((Strength, DamageType.Buff));
			}
			else
			{
				Enemy.Healthing(-Strength);
			}
		}
	}
}
