/*
 * Declares an empty controlUtils class, plus TBtnPosition with bpLeft, bpCenter and bpRight
 * numbered 0 to 2.
 */
namespace controlUtils
{
    public class controlUtils
    {
    }

    public enum TBtnPosition
    {
        bpLeft = 0,
        bpCenter = 1,
        bpRight = 2,
    }
}
