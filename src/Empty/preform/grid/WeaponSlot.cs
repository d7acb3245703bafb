using Empty.preform.weapon_slot.drag_panel;
using Godot;
using Empty.preform.weapon;

namespace Empty.preform.grid;

public partial class WeaponSlot : Panel
{
    private Grid _grid;
    
	private PackedScene _scene = ResourceLoader.Load<PackedScene>("res://preform/grid/drag_panel/DragPanel.tscn");
    
    // 初始化事件
    public override void _Ready()
    {
        base._Ready();

        _grid = GetParent() as Grid;

        InitGrid();
    }

    private void InitGrid()
    {
	    var (count, padding) = _grid.GetBoxCount();

	    // Slot width is the bar width minus count + 1 paddings, shared among count slots, e.g.
	    // width 300, count 4, padding 10 gives 62.5.
	    float paddingWidth = (Size.X - padding*(count + 1)) / count;

	    for (int i = 0; i < count; i++)
	    {
		    var panel = _scene.Instantiate<DragPanel>();
		    // Each slot starts one padding past the previous slot's right edge, 5 pixels down, and
		    // is square.
		    panel.InitDragPanel(new Vector2((i + 1) * padding + i * paddingWidth, 5), new Vector2(paddingWidth, paddingWidth));
			AddChild(panel);
	    }
    }
}
