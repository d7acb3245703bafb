/*
 * One level card: Init sets its texts and lock icon and keeps the scene path and the owning
 * picker, and a click asks that picker to slide it into place.
 */
using Godot;
using System;
using Empty.scene.select_level;

namespace Empty.scene.select_level.level_min;

public partial class LevelMin : Control
{
	[Export] private Label _levelName;
	[Export] private RichTextLabel _description;
	[Export] private Sprite2D _lock;
	private String _scenePath;
	private SelectLevel _level;

	public void Init(SelectLevel selectLevel, String levelName, String scenePath, String description = "", bool isLocked = false)
	{
		_level = selectLevel;
		_levelName.Text = levelName;
		_scenePath = scenePath;
		_description.Text = description;
		_lock.Visible = isLocked;
	}
	
	private void _on_gui_input(InputEvent @event)
	{
		if (@event.IsActionPressed("click"))
		{
			Vector2 offset = this.GlobalPosition - new Vector2(280, 100);
			_level.MoveLevel(this, offset);
		}
	}

	public String GetScenePath()
	{
		// A visible lock hides the path, so an empty string is returned instead.
		if (_lock.Visible)
		{
			return "";
		}

		return _scenePath;
	}
}
