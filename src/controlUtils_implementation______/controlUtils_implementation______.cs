/*
 * Declares an empty class with no members, so it does nothing.
 */
namespace controlUtils_implementation______
{
    public class controlUtils_implementation______
    {
    }
}
