/*
 * Six damage categories; Normal is the zero value and default.
 */
namespace Empty.preform.hit_text;

public enum DamageType
{
    Normal,
    Critical,
    Health,
    Buff,
    Poison,
    Fire,
}
