/*
 * Slurp enemy that periodically turns faster, translucent and unmonitorable for 2 seconds.
 */
using Godot;

namespace Empty.preform.enemy.slurp;

public partial class Slurp : BaseEnemy
{
    public static readonly string Path = "res://preform/enemy/slurp/Slurp.tscn";
    protected override float Health { get; set; } = GD.RandRange(30, 45);
    [Export] private Timer _skillTimer;

    private void _on_skill_timeout()
    {
        // The callback undoes each change made below and restarts _skillTimer, so the skill cannot
        // stack.
        GetTree().CreateTimer(2).Connect("timeout", Callable.From(() =>
        {
            SetDeferred("monitorable", true);
            Modulate = new Color(1, 1, 1, 1);
            CurrentSpeed -= 10;
            _skillTimer.Start();
        }));
        CurrentSpeed += 10;
        Modulate = new Color(1, 1, 1, 0.3f);
        SetDeferred("monitorable", false);
        _skillTimer.Stop();
    }
}
