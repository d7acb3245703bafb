/*
 * Laser movement options: Left, Right, or None for no direction.
 */
namespace Empty.preform.bullet.laser;

public enum LaserMoveType
{
    Left,
    Right,
    None
}
