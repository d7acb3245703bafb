/*
 * Identifiers for the twenty-six weapons; values follow declaration order from zero, so inserting
 * or reordering members shifts the numeric value of every later one.
 */
namespace Empty.preform.global_node.weapon_node;

public enum WeaponNames
{
    Dagger,
    Bow,
    Revolver,
    M1911,
    Fn509,
    Mac11,
    Vector,
    Bmg50,
    GemBlue,
    GemRed,
    GemGreen,
    GemYellow,
    Boomerang,
    Staff,
    Star,
    LaserCannon,
    StoneFactory,
    Clock,
    Slingshot,
    RepairHand,
    BigGoob,
    RotatingBlade,
    AttackSpeedGem,
    Wormhole,
    Octopus,
    ShockStaff
}
