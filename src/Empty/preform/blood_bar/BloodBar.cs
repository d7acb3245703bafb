/*
 * Health bar that animates its progress bar toward each new value over half a second and removes
 * itself after animating down to zero.
 */
using Godot;

namespace Empty.preform.blood_bar;

public partial class BloodBar : Node2D
{
    [Export]
    private TextureProgressBar _bar;

    private Tween _tween;

    public void InitBlood(float maxValue, float offsetX = 0, float offsetY = 0)
    {
        Position = new Vector2(offsetX, offsetY);
        _bar.MaxValue = maxValue;
        _bar.Value = maxValue;
    }
    
    public void UpdateBlood(float value)
    {
        if (value < 0) value = 0;
        // Kills any running tween so rapid hits don't fight over the bar.
        _tween?.Kill();
        _tween = CreateTween();
        _tween.TweenMethod(Callable.From((float t) =>
        {
            _bar.Value = t;
        }), _bar.Value, value, 0.5);
        _tween.Finished += () =>
        {
            // Checks the clamped target captured for this call, so only a tween that finishes at
            // zero frees the bar.
            if (value == 0) QueueFree();
        };
    }
}
