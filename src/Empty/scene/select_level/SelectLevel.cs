/*
 * Lets the player pick a level: clicking one of the cards built into a horizontal container slides
 * the container so that card reaches a fixed spot, brightening it and dimming the rest, and the
 * start button stores the selected card's scene path in global game data before switching to
 * weapon selection.
 */
using Godot;
using Empty.preform.global_node.game_data;
using Empty.scene.select_level.level_min;
using Empty.scene.util;

namespace Empty.scene.select_level;

public partial class SelectLevel : Control
{
	[Export] private HBoxContainer _levelMap;
	private PackedScene _levelScene = GD.Load<PackedScene>("res://scene/select_level/level_min/LevelMin.tscn");
	private GlobalGameData _globalGameData;
	private SceneManager _sceneManager;
	private Tween _tween;

	private LevelMin _lastMin;

	// Called when the node enters the scene tree for the first time.
	public override void _Ready()
	{
		base._Ready();
		_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		_sceneManager = GetNode<SceneManager>("/root/SceneManager");
		_lastMin = InitLevel("废墟森林", "res://preform/game_map/level1/GameMap.tscn", "抵御至上而下,来自暗黑森林的敌人,坚守城墙");
		_lastMin.Modulate = new(1, 1, 1, 1);
		// Created locked, so its GetScenePath is empty and starting it does nothing.
		InitLevel("魔窟洞穴", "res://preform/game_map/level2/GameMap.tscn", "低于四面八分而来的敌人,保护人类最后的火种", true);
	}

	private LevelMin InitLevel(string name, string path, string desc = "", bool isLock = false)
	{
		LevelMin min = _levelScene.Instantiate<LevelMin>();
		_levelMap.AddChild(min);
		min.Init(this, name, path, desc, isLock);
		return min;
	}

	public void MoveLevel(LevelMin level, Vector2 offset)
	{
		// A zero horizontal offset means the card is already in place; the Y offset is ignored.
		if (offset.X == 0)
		{
			return;
		}

		// Example: a card at global (680, 100) gives an offset of (400, 0), so the container moves
		// 400 px left and the card ends at x 280.
		Vector2 pos = _levelMap.Position - offset;
		_tween?.Kill();
		_tween = CreateTween();
		_tween.SetParallel();
		_tween.TweenProperty(_levelMap, "position", pos, 0.3f);
		_tween.TweenProperty(level, "modulate", new Color(1, 1, 1, 1), 0.3f);
		if (_lastMin != null)
		{
			_tween.TweenProperty(_lastMin, "modulate", new Color(1, 1, 1, 0.5f), 0.3f);
		}

		// The selection switches only when the slide completes; then every other card is set to
		// half alpha.
		_tween.Finished += () =>
		               {
			               _lastMin = level;
			               foreach (var child in _levelMap.GetChildren())
			               {
				               if (child is LevelMin levelMin)
				               {
					               if (levelMin != _lastMin)
					               {
						               levelMin.Modulate = new(1, 1, 1, 0.5f);
					               }
				               }
			               }
		               };
	}

	private void _on_start_game_pressed()
	{
		var scenePath = _lastMin.GetScenePath();
		if (string.IsNullOrEmpty(scenePath))
		{
			return;
		}

		_globalGameData.SetSelectMapPath(scenePath);
		_sceneManager.ChangeScene("res://scene/select_weapon_page/SelectWeaponPage.tscn");
	}

	private void _on_quit_pressed()
	{
		_sceneManager.ChangeScene("res://scene/start_page/StartPage.tscn");
	}
}
