/*
 * Grid move options: Right, Up, Down, Left, plus a Clean member.
 */
namespace Empty.preform.grid;

public enum MoveDirection
{
    Right,
    Up,
    Down,
    Left,
    Clean
}
