/*
 * Level two map: four thin strips ring a 400 by 360 area and every spawn heads for one fixed
 * point, while the camera zooms in from half zoom at start.
 */
using Godot;

namespace Empty.preform.game_map.level2;

[GlobalClass]
public partial class GameMap : BaseMap
{
    protected override int Top { get; } = -360;
    protected override int Left { get; } = -360;

    protected override void InitSpawnPoints()
    {
        // The top, left, right and bottom strips are each 10 units thick and bound x from 0 to 400
        // and y from 0 to 360.
        SpawnPoints.Add(new Rect2(
            new Vector2(0, 0),
            new Vector2(400, 10)));
        SpawnPoints.Add(new Rect2(
            new Vector2(0, 0),
            new Vector2(10, 360)));
        SpawnPoints.Add(new Rect2(
            new Vector2(390, 0),
            new Vector2(10, 360)));
        SpawnPoints.Add(new Rect2(
            new Vector2(0, 350),
            new Vector2(400, 10)));
    }

    public override Vector2 GetTargetPoint(Vector2 spawn)
    {
        // The spawn is ignored, so all paths converge on (150, 150).
        return new Vector2(150, 150);
    }

    protected override void InitMoveCamera()
    {
        // Zoom is set before the tween so the view is already zoomed out during the 0.5s wait.
        Camera.Zoom = new Vector2(0.5f, 0.5f);
        var tween = CreateTween();
        tween.TweenInterval(0.5f);
        tween.TweenProperty(Camera, "zoom", Vector2.One, 1.5f)
            .From(new Vector2(0.5f, 0.5f));
    }
}
