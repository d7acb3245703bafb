/*
 * Plays the torch sprite animation named after its exported color in lowercase, such as "red" or
 * "pink".
 */
using System;
using Godot;

namespace Empty.preform.game_map.map_object.torches;

[GlobalClass]
public partial class Torches : Node2D
{
    private enum TorchesColor
    {
        Red,
        Green,
        Blue,
        Pink
    }

    /// <summary>
    /// Unset in the editor, this is Red, the enum's first value.
    /// </summary>
    [Export] private TorchesColor _color;
    [Export] private AnimatedSprite2D _animation;

    public override void _Ready()
    {
        base._Ready();
        _animation.Play(_color.ToString().ToLower());
    }
}
