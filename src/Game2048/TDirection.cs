/*
 * Names the four directions a move can shift the board in.
 */
namespace Game2048
{
    public enum TDirection
    {
        tdUp = 0,
        tdDown = 1,
        tdLeft = 2,
        tdRight = 3,
    }
}
