using Godot;

namespace Empty.scene.start_page;

public partial class Bg : Node2D
{
    [Export] private TextureRect _b1;
    [Export] private TextureRect _b2;
    [Export] private float _speed = -60;

    /// <summary>
    /// Two 960-wide strips scroll left. When one passes -960 it jumps 1920 ahead, just behind the
    /// other, keeping its overshoot, giving an endless loop. At -60 px/s each cycle takes 32 s.
    /// </summary>
    public override void _Process(double delta)
    {
        base._Process(delta);
        _b1.Position += new Vector2(_speed * (float)delta, 0);
        _b2.Position += new Vector2(_speed * (float)delta, 0);
        if (_b1.Position.X < -960)
        {
            _b1.Position += new Vector2(1920, 0);
        }

        if (_b2.Position.X < -960)
        {
            _b2.Position += new Vector2(1920, 0);
        }
    }
}
