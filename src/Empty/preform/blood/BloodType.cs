/*
 * Splash variants; Blood plays the animation whose name matches ToString().
 */
namespace Empty.preform.blood;

public enum BloodType
{
    Small,
    Mid,
    Large,
    Green
}
