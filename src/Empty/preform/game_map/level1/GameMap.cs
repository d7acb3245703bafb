/*
 * Level one map: spawns come from one thin strip at the top edge and move straight down, and at
 * start the camera pans up to that edge and back.
 */
using Godot;

namespace Empty.preform.game_map.level1;

[GlobalClass]
public partial class GameMap : BaseMap
{
    protected override int Top { get; } = -425;

    protected override void InitSpawnPoints()
    {
        SpawnPoints.Add(new Rect2(
            new Vector2(100, -425),
            new Vector2(270, 10)));
    }

    public override Vector2 GetTargetPoint(Vector2 spawn)
    {
        // Keeps the spawn's X, so a spawn at (200, -420) targets (200, 360), which gives a
        // vertical path.
        return new Vector2(spawn.X, 360);
    }

    protected override void InitMoveCamera()
    {
        var tween = CreateTween();
        tween.SetEase(Tween.EaseType.InOut)
            .SetTrans(Tween.TransitionType.Sine);
        // Tween steps run in sequence: 1.5s up, a 0.5s hold, then 1.5s back, for 3.5s in total.
        tween.TweenProperty(Camera, "position", new Vector2(0, Top), 1.5f);
        tween.TweenInterval(0.5f);
        tween.TweenProperty(Camera, "position", new Vector2(0, 0), 1.5f);
    }
}
