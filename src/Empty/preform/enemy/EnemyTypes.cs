/*
 * Splits enemies into two classes: Flying and Ground, numbered from zero.
 */
namespace Empty.preform.enemy;

public enum EnemyTypes
{
    Flying,
    Ground
}
