/*
 * Plays the sprite animation named after the chosen smoke size in lowercase, either "big" or
 * "small".
 */
using Godot;

namespace Empty.preform.game_map.map_object.smoke;

[GlobalClass]
public partial class Smoke : Node2D
{
    [Export] private SmokeType _smokeType = SmokeType.Small;
    
    [Export] private AnimatedSprite2D _sprite;

    public override void _Ready()
    {
        base._Ready();
        _sprite.Play(_smokeType.ToString().ToLower());
    }

    /// <summary>
    /// Member names must match the sprite's animation names once lowercased.
    /// </summary>
    private enum SmokeType
    {
        Big,
        Small,
    }
}
