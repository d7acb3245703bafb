/*
 * Declares an empty class named Timers with no members or behaviour.
 */
namespace Timers
{
    public class Timers
    {
    }
}
