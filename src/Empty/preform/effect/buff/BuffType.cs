/*
 * Six buff kinds, each named after a weapon stat it concerns.
 */
namespace Empty.preform.effect.buff;

public enum BuffType
{
    Damage,
    AttackSpeed,
    AttackRange,
    Bounces,
    CriticalHit,
    CriticalDamage
}
