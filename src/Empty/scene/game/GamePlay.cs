/*
 * Starts gameplay from the autoloaded global game data: a continued game re-adds the map held
 * there, while a new game instantiates the selected map scene, adds it and then clears the game
 * data.
 */
using Godot;
using Empty.preform.game_map;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.vo;

namespace Empty.scene.game;

public partial class GamePlay : Node2D
{
	private GlobalGameData _globalGameData;
	private GlobalWeaponNode _globalWeaponNode;

	// Called when the node enters the scene tree for the first time.
	public override void _Ready()
	{
		base._Ready();	
		_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		_globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
		if (_globalGameData.IsContinue)
		{
			LoadGameSceneData(_globalGameData.GameSceneData);
		}
		else
		{
			LoadMap();
			//加载完毕游戏数据,重置数据状态
			_globalGameData.ClearGameData();
		}
	}

	private void LoadMap()
	{
		//加载地图
		BaseMap map = GD.Load<PackedScene>(_globalGameData.GetSelectMapPath()).Instantiate<BaseMap>();
		// Recorded as the current map, which is the node the continue path adds as a child.
		_globalGameData.SetCurrentMap(map);
		AddChild(map);
	}

	private void LoadGameSceneData(SceneData sceneData)
	{
		AddChild(_globalGameData.GetCurrentMap());
	}
}
