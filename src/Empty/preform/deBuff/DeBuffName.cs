/*
 * Names five debuff kinds; values follow declaration order from zero.
 */
namespace Empty.preform.deBuff;

public enum DeBuffName
{
    Slow,
    Poison,
    Damage,
    Fire,
    Stun
}
