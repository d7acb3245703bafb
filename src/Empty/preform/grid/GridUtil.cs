/*
 * Turns swipe gestures and keyboard actions into single moves on the weapon node, and builds black
 * rounded panels for the grid. Both input paths first require the game to be running, then pick
 * one move method on the weapon node. A successful move spends a step and plays the slide sound,
 * and a failed one plays the failed sound. Either way, the clear signal is emitted once the game
 * data reports MoveReady. Swipes are classified by TouchMoveCheck, which rejects stale touches and
 * touches starting left of x 480, then maps the swipe angle to a direction.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Godot;

namespace Empty.preform.grid;

public class GridUtil
{
    private GlobalWeaponNode weaponNode;
    private GlobalGameData gameData;
    private AudioStreamPlayer2D slideSound;
    private AudioStreamPlayer2D failedSound;
    /// <summary>
    /// Serves as the minimum swipe length in pixels and as the half-width, in degrees, of the
    /// rightward cone.
    /// </summary>
    private const float OffsetAngle = 30;

    public GridUtil(GlobalWeaponNode globalWeaponNode, GlobalGameData globalGameData, AudioStreamPlayer2D slideSound,
        AudioStreamPlayer2D failedSound)
    {
        weaponNode = globalWeaponNode;
        gameData = globalGameData;
        this.slideSound = slideSound;
        this.failedSound = failedSound;
    }

    /// <summary>
    /// spawnTime is compared with Time.GetTicksMsec, so it must be in milliseconds since engine
    /// start.
    /// </summary>
    public void TouchMove(float spawnTime, Vector2 startPos, Vector2 endPos)
    {
        if (!gameData.IsGaming()) return;
        var moveDirection = TouchMoveCheck(spawnTime, startPos, endPos);
        // An unrecognized gesture returns before CanMove is consulted, so nothing plays.
        if (moveDirection == MoveDirection.Clean) return;
        if (!gameData.CanMove()) return;
        bool? success = null;
        if (moveDirection == MoveDirection.Up)
        {
            success = weaponNode.MoveUp();
        }
        else if (moveDirection == MoveDirection.Down)
        {
            success = weaponNode.MoveDown();
        }
        else if (moveDirection == MoveDirection.Left)
        {
            success = weaponNode.MoveLeft();
        }
        else if (moveDirection == MoveDirection.Right)
        {
            success = weaponNode.MoveRight();
        }
        if (success != null)
        {
            if (success.Value)
            {
                gameData.StepExpend();
                slideSound.Play();
            }
            else
            {
                failedSound.Play();
            }
            // Checked after a failed move too, so a failed attempt can still trigger the clear
            // signal.
            if (gameData.MoveReady)
            {
                weaponNode.EmitSignalClear();
            }
        }
    }
    
    public void KeyBoardMove(InputEvent @event)
    {
        if (!gameData.IsGaming()) return;
        
        bool? success = null;

        // CanMove is only evaluated once an action matches. Events matching no direction leave
        // success null, so nothing plays or is spent.
        if (@event.IsActionPressed("up") && gameData.CanMove())
        {
            success = weaponNode.MoveUp();
        }
        else if (@event.IsActionPressed("down") && gameData.CanMove())
        {
            success = weaponNode.MoveDown();
        }
        else if (@event.IsActionPressed("left") && gameData.CanMove())
        {
            success = weaponNode.MoveLeft();
        }
        else if (@event.IsActionPressed("right") && gameData.CanMove())
        {
            success = weaponNode.MoveRight();
        }

        if (success != null)
        {
            if (success.Value)
            {
                gameData.StepExpend();
                slideSound.Play();
            }
            else
            {
                failedSound.Play();
            }
            if (gameData.MoveReady)
            {
                weaponNode.EmitSignalClear();
            }
        }
    }

    public Panel CreateBaseGrid(Vector2 boxSize)
    {
        var panel = new Panel();
        panel.Size = boxSize;
        // Ignoring the mouse lets clicks and touches reach controls underneath the grid cell.
        panel.MouseFilter = Control.MouseFilterEnum.Ignore;
        panel.AddThemeStyleboxOverride("panel", CreateStyleBox());
        return panel;
    }

    /// <summary>
    /// Each call builds a new black style box with 5-pixel corner radii.
    /// </summary>
    private StyleBoxFlat CreateStyleBox()
    {
        var   styleBoxFlat = new StyleBoxFlat();
        styleBoxFlat.BgColor = Colors.Black;
        styleBoxFlat.CornerRadiusTopLeft = 5;
        styleBoxFlat.CornerRadiusTopRight = 5;
        styleBoxFlat.CornerRadiusBottomRight = 5;
        styleBoxFlat.CornerRadiusBottomLeft = 5;
        return styleBoxFlat;
    }

    private MoveDirection TouchMoveCheck(float spawnTime, Vector2 startPos, Vector2 endPos)
    {
        // For example, a touch spawned 1200 ms ago is discarded, and so is one starting at x 300.
        if ((float)Time.GetTicksMsec() - spawnTime > 1000f || startPos.X < 480f) 
        {
            return MoveDirection.Clean;
        }
        
        Vector2 direction = endPos - startPos;
        // A drag of (20, 10) has length about 22, below 30, so it counts as no gesture.
        if( direction.Length() > OffsetAngle)
        {
            var normalizedDirection = direction.Normalized();
            // 计算角度（以度为单位）
            var angle = Mathf.RadToDeg(Mathf.Atan2(normalizedDirection.Y, normalizedDirection.X));
            var absAngle = Mathf.Abs(angle);

            // Screen Y grows downward, so upward swipes have negative angles. For example, (10,
            // -50) gives about -79°, which is Up. Angles between 30 and 60 and between 120 and 150
            // fall through to Clean, so diagonals are ignored.
            if(absAngle < OffsetAngle)
            {
                return MoveDirection.Right;
            }
            else if(angle < -60 && angle > - 120)
            {
                return MoveDirection.Up;
            }
            else if(angle > 60 && angle < 120)
            {
                return MoveDirection.Down;
            }
            else if(absAngle > 150)
            {
                // Covers angles near both +180 and -180, since either means a leftward swipe.
                return MoveDirection.Left;
            }
        }
        return MoveDirection.Clean;
    }
    
}
