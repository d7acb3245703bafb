/*
 * Shows a tip label that fades in while rising 65 pixels, holds half a second, fades out over
 * three seconds, then frees the node.
 */
using Godot;

namespace Empty.preform.tips_text
{
    public partial class TipsText:Control
    {
        [Export]private Label _label;

        public override void _Ready()
        {
            base._Ready();
            var tween = CreateTween();
            tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
            tween.SetParallel();
            tween.TweenProperty(_label, "modulate", new Color(1,1,1,1), 0.8f).From(new Color(1, 1, 1, 0));
            tween.TweenProperty(_label, "position", new Vector2(0, -65), 0.8f).From(new Vector2());
            // Turning parallel off makes the pause and fade-out start only after the 0.8-second
            // fade-in and rise end.
            tween.SetParallel(false);
            tween.TweenInterval(0.5f);
            tween.TweenProperty(_label, "modulate", new Color(1,1,1,0), 3).From(new Color(1, 1, 1, 1));
            // Frees the node after about 4.3 seconds (0.8 + 0.5 + 3).
            tween.Finished += QueueFree;
        }

        public void InitTips(string text)
        {
            _label.Text = text;
        }
    }
}
