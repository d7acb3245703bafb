/*
 * Declares an empty class with no fields, methods or state.
 */
namespace Timers_implementation______
{
    public class Timers_implementation______
    {
    }
}
