/*
 * Spawns, tracks and removes enemies in response to GlobalGameData signals. Each new level loads
 * its table through CreateEnemyUtil and sets the level length; every per-second tick then spawns
 * that second's table rows or, without a table, one random enemy every few seconds. At time zero
 * the remaining enemies are removed one by one before the next-level page appears. _enemies holds
 * the live enemies for the targeting getters, and each leaves it on its Death signal.
 */
using System.Collections.Generic;
using System.Linq;
using Empty.preform.effect.block;
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.gold_show_node;
using Empty.preform.hit_text;
using Empty.preform.ui.next_level;
using Empty.preform.vo;
using Godot;

namespace Empty.preform.global_node.enemy_node;

// 敌人管理器
public partial class GlobalEnemyNode : Node2D
{
	private GlobalGameData _gameData;
	private GoldShowNode _goldShowNode;
	private Node2D _enemyContainer;

	/// <summary>
	/// Filled in AddEnemy and emptied on Death or at level end; the getters below return this list
	/// itself.
	/// </summary>
	private List<BaseEnemy> _enemies = [];
	private PackedScene _winPageScene = GD.Load<PackedScene>("res://preform/ui/next_level/NextLevel.tscn");
	private PackedScene _blockScene = GD.Load<PackedScene>("res://preform/effect/block/EffectBlock.tscn");

	private PackedScene _damageText = GD.Load<PackedScene>("res://preform/hit_text/HitText.tscn");
	/// <summary>
	/// A single material shared by every sprite passed to RandomShake, so parameters set for one
	/// hit apply to all sprites using it at that moment.
	/// </summary>
	private ShaderMaterial _material = new ShaderMaterial
	{
		Shader = ResourceLoader.Load<Shader>("res://shander/random_shake.gdshader")
	};

	private Dictionary<int,List<LevelDataItem>> _levelData;
	private CreateEnemyUtil _createEnemyUtil;
	
	public override void _Ready()
	{
		base._Ready();
		_createEnemyUtil = new CreateEnemyUtil();
		
		// 初始化敌人容器
		_enemyContainer = new Node2D();
		AddChild(_enemyContainer);
		
		// 引用管理器
		_gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		_goldShowNode = GetNode<GoldShowNode>("/root/GoldShowNode");
		// 监听每秒更新信号
		_gameData.Connect(GlobalGameData.SignalName.GameTimeUpdate, Callable.From<int>(t => UpdateGameTime(t)));
		// 监听关卡生成
		_gameData.Connect(GlobalGameData.SignalName.GameNextLevel, Callable.From<int>(t =>
		{
			//当前关卡数据
			_levelData = _createEnemyUtil.InitLevelData(t);
			// Rows with time -1 carry the level length in the Count of the group's first row.
			// Without that row the length is 60 + 15 per level, so level 4 lasts 120 seconds.
			if (_levelData!=null && _levelData.TryGetValue(-1,out var levelData))
			{
				_gameData.InitGameTime(levelData[0].Count,true);
			}
			else
			{
				_gameData.InitGameTime(60 + t * 15,true);
			}
		}));
		// 监听结束游戏
		_gameData.Connect(GlobalGameData.SignalName.GameClear,Callable.From(CleanEnemy));
	}
	
	//更新游戏时间
	private void UpdateGameTime(int time)
	{
		// 更新时间是否归 0 
		if (time <= 0)
		{
			// 时间归零时清空敌人并显示奖励页面
			ClearEnemies();
			return;
		}
		
		// 根据关卡生成敌人
		if (_levelData!=null)
		{
			// Seconds with no rows spawn nothing, and while a table is loaded the timed default
			// spawning below is never reached.
			var timeData = _levelData.GetValueOrDefault(time);
			if (timeData == null)
			{
				return;
			}
			
			foreach (var item in timeData)
			{
				if(item.Name == "Tips")
				{
					_goldShowNode.ShowTipsText(item.Description);
					continue;
				}
				var enemyList = _createEnemyUtil.CreateEnemyByName(item.Name, item.Count);
				foreach (var newEnemy in enemyList)
				{
					AddEnemy(newEnemy);
				}
			}
			return;
		}
		
		// 默认每3秒出怪,20关后每2秒,30关后每秒
		int frequency = 3;
		// At level 25 the frequency is 2, so enemies spawn on seconds 58 and 56 but not on 57.
		if (_gameData.GetGameLevel() > 20) frequency = 2;
		if (_gameData.GetGameLevel() > 30) frequency = 1;
		if (time % frequency != 0) return;
		// 生成敌人
		var enemy = _createEnemyUtil.CreateEnemy(_gameData.GetGameLevel(),time);
		AddEnemy(enemy);
	}

	public List<BaseEnemy> GetAllEnemies()
	{
		return _enemies;
	}

	public BaseEnemy GetRandomEnemy()
	{
		if (_enemies.Count == 0)
		{
			return null;
		}

		return _enemies[GD.RandRange(0, _enemies.Count - 1)];
	}

	public BaseEnemy GetFirstEnemy()
	{
		if (_enemies.Count == 0)
		{
			return null;
		}

		return _enemies[0];
	}
	
	/// <summary>
	/// 处理敌人等待吸收后添加奖励页面
	/// </summary>
	private void ClearEnemies()
	{
		_enemies.Clear();
		
		// Tween steps run in sequence, so enemies vanish 0.05 s apart; 20 enemies take about 1 s,
		// then 1.5 s more pass before the page.
		var tween = CreateTween();
		foreach (var child in _enemyContainer.GetChildren())
		{
			if (child is BaseEnemy enemy)
			{
				tween.TweenInterval(0.05f);
				tween.TweenCallback(Callable.From(() =>
				{
					// An enemy may already have been freed while the tween waited, so it is
					// skipped.
					if (!GodotObject.IsInstanceValid(enemy)) return;
					var block = _blockScene.Instantiate<EffectBlock>();
					block.GlobalPosition = enemy.GlobalPosition;
					AddChild(block);
					enemy.QueueFree();
				}));
			}
		}
		
		//添加奖励页面
		tween.TweenInterval(1.5f);
		tween.Finished += () =>
		{
			if (!_gameData.GameFailed)
			{
				AddChild(_winPageScene.Instantiate<NextLevel>());
			}
		};
	}

	private void CleanEnemy()
	{
		// Frees every enemy at once, with no block effect and no next-level page.
		_enemies.Clear();
		
		foreach (var child in _enemyContainer.GetChildren())
		{
			if (child is BaseEnemy enemy)
			{
				enemy.QueueFree();
			}
		}
	}
	
	public void AddEnemy(BaseEnemy enemy, Vector2? position = null)
	{
		// 如果没有指定位置，就使用随机敌人生成位置
		position ??=_gameData.GetCurrentMap().GetRandomSpawnPoint();
		// 获取对应的敌人目标路径终点
		var targetPoint = _gameData.GetCurrentMap().GetTargetPoint(position.Value);
		// InitEnemy and joining the container wait until idle time, so the enemy is already in
		// _enemies briefly before it enters the tree.
		CallDeferred(nameof(DeferredAddEnemy), enemy, position.Value,targetPoint);
		_enemies.Add(enemy);
		// 死亡监听并移除已死亡敌人
		enemy.Connect(BaseEnemy.SignalName.Death, Callable.From<BaseEnemy>((e) => _enemies.Remove(e)));
	}

	// 延迟添加敌人
	private void DeferredAddEnemy(BaseEnemy enemy,Vector2 position, Vector2 targetPoint)
	{
		enemy.InitEnemy(position, targetPoint);
		_enemyContainer.AddChild(enemy);
	}

	// 添加伤害文本
	public void HitDamageText(int damage, Vector2 position, DamageType damageType = DamageType.Normal)
	{
		var schene = _damageText.Instantiate<HitText>();
		schene.SetDamage(damage, damageType);
		// 随机偏移效果
		schene.GlobalPosition = position - new Vector2(GD.RandRange(10, 20), GD.RandRange(0, 10));
		AddChild(schene);
	}

	// 添加受击闪烁效果
	public void RandomShake(Node2D animatedSprite2D, float hitEffect = 0.1f, float timeOut = 0.3f, Color? color = null)
	{
		_material.SetShaderParameter("hit_effect", hitEffect);
		if (color != null)
		{
			_material.SetShaderParameter("flash_color", color.Value);
		}

		animatedSprite2D.Material = _material;
		_material.SetLocalToScene(true);

		// 计时器-功能结束
		GetTree().CreateTimer(timeOut).Connect("timeout", Callable.From(() =>
		{
			if (!GodotObject.IsInstanceValid(animatedSprite2D)) return;
			animatedSprite2D.Material = null;
		}));
	}
}
