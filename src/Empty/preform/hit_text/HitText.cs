/*
 * Shows a damage number as a label. SetDamage picks its colour and text; _Ready runs a tween that
 * rises, fades out and then frees the label.
 */
using Godot;

namespace Empty.preform.hit_text;
public partial class HitText : Label
{
    private float _currentLifeTime;
    private Vector2 _moveDirection = new(0, -1);

    public override void _Ready()
    {
        Tween tween = CreateTween();
        tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
        tween.TweenInterval(0.2f);
        // Steps run in sequence: a 0.2 s pause, a 12-pixel rise over 0.2–0.5 s, then a 0.3 s fade,
        // so the label lives about 0.7–1.0 s.
        tween.TweenProperty(this, "global_position", GetGlobalPosition() + new Vector2(0, -12), GD.RandRange(0.2f, 0.5));
        tween.TweenProperty(this, "modulate", new Color(1,1,1,0), 0.3);
        tween.Finished += QueueFree;
    }

    public void SetDamage(int damage, DamageType damageType)
    {
        // Damage types other than these four keep the current modulate.
        if (damageType == DamageType.Health)
        {
            Modulate = new Color(0, 1, 0, 1);
        } else if (damageType == DamageType.Poison)
        {
            Modulate = new Color(0.325f, 0.757f, 0.761f, 1);
        } else if (damageType == DamageType.Fire)
        {
            Modulate = new Color(1, 0.455f, 0.016f, 1);
        } else if (damageType == DamageType.Critical)
        {
            Modulate = new Color(1, 0, 0, 1);
            // Critical hits are also drawn 20% larger.
            Scale = new Vector2(1.2f, 1.2f);
        }

        Text = damage.ToString();
    }
}
