/*
 * Three weapon categories: Attack, Buff and Util; Attack is default.
 */
namespace Empty.preform.weapon;

public enum WeaponType
{
    Attack,
    Buff,
    Util
}
