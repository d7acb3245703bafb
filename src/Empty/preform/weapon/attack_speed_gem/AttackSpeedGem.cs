using System.Linq;
using Empty.preform.global_node.weapon_node;
using Godot;

namespace Empty.preform.weapon.attack_speed_gem;

public partial class AttackSpeedGem : BaseWeapon
{
	public static string Path = "res://preform/weapon/attack_speed_gem/AttackSpeedGem.tscn";

	public override WeaponNames WeaponName { get; set; } = WeaponNames.AttackSpeedGem;
	public override string Describe { get; set; } = "给所有武器增加攻速";
	public override string StarDescribe { get; set; } = "增加同等攻击力";

	public override int AttackSpeedLimit { get; set; } = 20;
	public override int AttackSpeed { get; set; } = 5;
	
	private PackedScene _buffScene = GD.Load<PackedScene>("res://preform/effect/buff/BuffAdd.tscn");

	/// <summary>
	/// The WeaponUpdate connection made at activation; RemoveWeapon drops it again.
	/// </summary>
	private Callable _weaponUpdate;


	public override int UpdateAttackSpeed(int speed)
	{
		// Own speed is capped at AttackSpeedLimit, e.g. 18 + 5 gives 20.
		var oldSpeed = AttackSpeed;
		AttackSpeed += speed;
		// 如果大于限定值为限定值
		if (AttackSpeed > AttackSpeedLimit)
		{
			AttackSpeed = AttackSpeedLimit;
		}

		// Only the capped increment is passed to the other weapons, so RemoveWeapon takes back
		// exactly what they were given.
		UpdateAllWeaponsAttackSpeed(AttackSpeed - oldSpeed);
		return speed;
	}

	public override void Activation()
	{
		ActivationDataChange();
		UpdateAllWeaponsAttackSpeed(AttackSpeed);
		
		// Weapons added later get the gem's current AttackSpeed through this signal.
		_weaponUpdate = Callable.From((BaseWeapon weapon, string tag) => UpdateWeapon(weapon, tag));
		GlobalWeaponNode.Connect(GlobalWeaponNode.SignalName.WeaponUpdate, _weaponUpdate);
	}

	public override void ActivateStar()
	{
		base.ActivateStar();
		// Already-held weapons gain damage equal to AttackSpeed, e.g. 5 speed gives 5 damage.
		UpdateAllWeaponsAttackDamage(AttackSpeed);
	}
	
	private void UpdateWeapon(BaseWeapon weapon, string tag)
	{
		// Only added weapons are handled; other tags are ignored.
		if (tag == WeaponUpdateTag.Add.ToString())
		{
			UpdateWeaponAttackSpeed(weapon, AttackSpeed);
		}
	}

	private void UpdateWeaponAttackSpeed(BaseWeapon weapon, int attackSpeed)
	{
		// Gems are skipped so a gem never boosts itself or another gem.
		if (weapon is AttackSpeedGem)
		{
			return;
		}
		// 如果激活过则直接转换为增加伤害
		if (IsStar())
		{
			// Once starred, damage is added and the speed step below still runs.
			UpdateWeaponAttackDamage(weapon, attackSpeed);
		}
		// 如果武器具有速度限定为0则不添加
		if (weapon.AttackSpeedLimit > 0)
		{
			weapon.UpdateTemporaryAttackSpeed(attackSpeed);
		}
	}

	public override void RemoveWeapon()
	{
		// Takes back the full bonus given at activation before the gem leaves the weapon list, and
		// weapons added after it is gone get none.
		UpdateAllWeaponsAttackSpeed(-AttackSpeed);
		GlobalWeaponNode.Disconnect(GlobalWeaponNode.SignalName.WeaponUpdate, _weaponUpdate);
		base.RemoveWeapon();
	}
	
	private void UpdateAllWeaponsAttackSpeed(int attackSpeed)
	{
		// Iterates over a snapshot, so changes to the weapon list during updates do not break the
		// loop.
		foreach (var weapon in GlobalWeaponNode.GetCurrentWeapons().ToList())
		{
			UpdateWeaponAttackSpeed(weapon, attackSpeed);
		}
	}

	private void UpdateAllWeaponsAttackDamage(int attackDamage)
	{
		foreach (var weapon in GlobalWeaponNode.GetCurrentWeapons().ToList())
		{
			UpdateWeaponAttackDamage(weapon, attackDamage);
		}
	}
	
	private void UpdateWeaponAttackDamage(BaseWeapon weapon, int attackDamage)
	{
		if (weapon is AttackSpeedGem)
		{
			return;
		}
		weapon.UpdateTemporaryAttackDamage(attackDamage);
	}
}
