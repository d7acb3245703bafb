/*
 * Spikey enemy whose skill timer arms a one-time burst: the next hit doubles the animation speed
 * and adds 20 to its speed for 2 seconds.
 */
using Godot;
using Empty.preform.hit_text;

namespace Empty.preform.enemy.spikey;

public partial class Spikey : BaseEnemy
{
    public static readonly string Path = "res://preform/enemy/spikey/Spikey.tscn";
    protected override float Health { get; set; } = GD.RandRange(40, 50);
    [Export] private Timer _skillTimer;
    private bool _coolingDown;

    public override bool Hit((float value , DamageType damageType) value)
    {
        if (_coolingDown)
        {
            // The flag is cleared first, so hits during the burst do not stack speed.
            _coolingDown = false;
            CurrentSpeed += 20;
            Sprite.SpeedScale = 2;
            GetTree().CreateTimer(2).Connect("timeout", Callable.From(() =>
            {
                CurrentSpeed -= 20;
                Sprite.SpeedScale = 1;
                _skillTimer.Start();
            }));
        }
        // Damage is still applied even when the burst triggers.
        return base.Hit(value);
    }

    private void _on_skill_timeout()
    {
        _coolingDown = true;
        _skillTimer.Stop();
    }
}
