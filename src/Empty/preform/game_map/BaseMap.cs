/*
 * Base for a 2D map scene that sets itself up on ready: it lets the subclass fill SpawnPoints,
 * creates a camera whose top and left limits come from the overridable Top and Left, lets the
 * subclass place it, and restores saved weapons and skills when the game is continued. Mouse drags
 * then pan the camera through a tween that is clamped to the same bounds. Other code asks it for
 * random spawn positions, their target points, and a DragPanel to act on.
 */
using System.Collections.Generic;
using Empty.preform.build;
using Empty.preform.player_skill.skills;
using Empty.preform.weapon_slot.drag_panel;
using Empty.vo;
using Godot;
using GameBaseBuild = Empty.preform.build.BaseBuild;
using GameBaseWeapon = Empty.preform.weapon.BaseWeapon;
using GlobalGameData = Empty.preform.global_node.game_data.GlobalGameData;

namespace Empty.preform.game_map;

public abstract partial class BaseMap : Node2D
{
    protected Camera2D Camera;
    [Export]
    private GameBaseBuild _gameBaseBuild;
    private bool _isDragging;
    protected readonly List<Rect2> SpawnPoints = new();
    private Vector2 _startPos = Vector2.Zero;
    private GlobalGameData _globalGameData;
    private Tween _tweenCamera;

    public override void _Ready()
    {
        base._Ready();
        // Runs first, so SpawnPoints is already filled by the time any spawn helper is called.
        InitSpawnPoints();
        _globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");

        // FixedTopLeft makes Position the view's top-left corner, which is the value MoveCamera
        // clamps.
        Camera = new Camera2D
        {
            LimitBottom = 360,
            LimitTop = Top,
            LimitRight = 760,
            LimitLeft = Left,
            AnchorMode = Camera2D.AnchorModeEnum.FixedTopLeft,
        };
        AddChild(Camera);
        // Runs after AddChild, so the subclass can position a camera that is already in the tree.
        InitMoveCamera();
        if (_globalGameData.IsContinue)
        {
            ContinueGame();
        }
    }

    /// <summary>
    /// A visible panel can go into both lists; any panel holding a weapon beats one that is only
    /// unbroken, and null comes back when no visible panel qualifies.
    /// </summary>
    public DragPanel GetFineDragPanel()
    {
        Godot.Collections.Array<DragPanel> queueList = new();
        Godot.Collections.Array<DragPanel> waitList = new();
        foreach (Node node in GetChildren())
        {
            if (node is not DragPanel { Visible: true } dragPanel)
            {
                continue;
            }

            if (!dragPanel.IsBroken())
            {
                waitList.Add(dragPanel);
            }
            if (dragPanel.HasWeapon())
            {
                queueList.Add(dragPanel);
            }
        }
        if (queueList.Count > 0)
        {
            return queueList.PickRandom();
        }
        if (waitList.Count > 0)
        {
            return waitList.PickRandom();
        }

        return null;
    }

    /// <summary>
    /// MoveCamera clamps each axis between these values and zero, so with the default 0 the camera
    /// cannot pan on that axis.
    /// </summary>
    protected virtual int Top => 0;

    protected virtual int Left => 0;

    public override void _Input(InputEvent @event)
    {
        if (@event.IsActionPressed("click"))
        {
            _startPos = GetViewport().GetMousePosition();
            // A press at X 400 or beyond never starts a drag, so only the left part of the
            // viewport pans the map.
            if (_startPos.X >= 400)
            {
                return;
            }

            _isDragging = true;
        }
        else if (@event.IsActionReleased("click"))
        {
            _isDragging = false;
        }
        else if (@event is InputEventMouseMotion && _isDragging
                 && _globalGameData.IsGaming())
        {
            Vector2 mousePos = GetViewport().GetMousePosition();
            // The offset is measured from the previous motion event, so each bit of drag moves the
            // camera once.
            var delta = _startPos - mousePos;
            _startPos = mousePos;
            MoveCamera(delta);
        }
    }

    /// <summary>
    /// Example with Left -200 and Top -100: camera at (-100,-50) and delta (-30,80) give newX -130
    /// and newY 30, which is clamped to 0, so the distance is about 58.3 and the tween lasts about
    /// 0.097 s.
    /// </summary>
    private void MoveCamera(Vector2 delta)
    {
        var newY = Camera.Position.Y + delta.Y;
        if (newY < Top)
        {
            newY = Top;
        }
        else if (newY > 0)
        {
            newY = 0;
        }

        var newX = Camera.Position.X + delta.X;
        if (newX < Left)
        {
            newX = Left;
        }
        else if (newX > 0)
        {
            newX = 0;
        }

        const int speed = 600;
        Vector2 newPos = new(newX, newY);
        var distance = newPos.DistanceTo(Camera.Position);
        // Killing the running tween keeps two tweens from driving position at once; the new one
        // starts from wherever the camera currently is.
        _tweenCamera?.Kill();
        _tweenCamera = CreateTween();
        _tweenCamera.SetTrans(Tween.TransitionType.Linear);
        _tweenCamera.TweenProperty(Camera, "position", newPos, distance / speed);
    }

    protected abstract void InitSpawnPoints();

    protected abstract void InitMoveCamera();

    public Vector2 GetRandomSpawnPoint()
    {
        // The integer RandRange includes both ends, hence Count - 1.
        var spawnIndex = GD.RandRange(0, SpawnPoints.Count - 1);
        Rect2 region = SpawnPoints[spawnIndex];
        return GetRandomPointInRect(region);
    }

    private Vector2 GetRandomPointInRect(Rect2 rect)
    {
        var randomX = (float)GD.RandRange(rect.Position.X, rect.Position.X + rect.Size.X);
        var randomY = (float)GD.RandRange(rect.Position.Y, rect.Position.Y + rect.Size.Y);
        return new Vector2(randomX, randomY);
    }

    public virtual Vector2 GetTargetPoint(Vector2 spawn)
    {
        // By default the target keeps the spawn's X and moves Y to 0; subclasses can override
        // this.
        var localEndX = spawn.X;
        var localEndY = 0;
        return new Vector2(localEndX, localEndY);
    }

    private void ContinueGame()
    {
        SceneData sceneData = _globalGameData.GameSceneData;
        // Panels are matched to saved data by node Name, and a skill is restored only on a panel
        // whose weapon was restored; it is hidden before being attached to that weapon.
        foreach (Node node in _globalGameData.GetCurrentMap().GetChildren())
        {
            if (node is DragPanel dragPanel
                && sceneData.MapWeapons.TryGetValue(dragPanel.Name, out PackedScene weapon))
            {
                var baseAttackWeapon = weapon.Instantiate<GameBaseWeapon>();
                dragPanel.AddAttackWeapon(baseAttackWeapon);
                if (sceneData.UsingSkills.TryGetValue(dragPanel.Name, out PackedScene skill))
                {
                    var baseSkill = skill.Instantiate<BaseSkill>();
                    baseSkill.Hide();
                    baseSkill.AddToWeaponNode(baseAttackWeapon);
                }
            }
        }
    }

    public GameBaseBuild GetGameBaseBuild()
    {
        return _gameBaseBuild;
    }
}
