/*
 * Centres this node on a drag panel, then, when _animation_finished runs, breaks that panel if it
 * still exists and frees itself.
 */
using Godot;

namespace Empty.preform.skill.fire_meteor;

public partial class Firemeteor : Node2D
{
    private Empty.preform.weapon_slot.drag_panel.DragPanel _dragPanel;

    public void InitFireMeteor(Empty.preform.weapon_slot.drag_panel.DragPanel dragPanel)
    {
        _dragPanel = dragPanel;
        // GlobalPosition is the panel's top-left corner, so adding half its Size gives its centre:
        // (100,40) plus (64,32)/2 gives (132,56).
        Position = dragPanel.GlobalPosition + (dragPanel.Size / 2);
    }

    private void _animation_finished()
    {
        // The panel may be freed before the animation ends, so Broken is only called while it is
        // still valid.
        if (IsInstanceValid(_dragPanel))
        {
            _dragPanel.Broken();
        }

        QueueFree();
    }
}
