/*
 * Picks enemy scenes and instantiates them for the spawner. Paths of normal enemies and bosses are
 * kept in two lists, and the constructor indexes both by scene file name so that level data can
 * name an enemy. CreateEnemy picks a scene from the level and second, CreateEnemyByName picks one
 * from a name rule, and both load it through InstantiateEnemy. InitLevelData reads one level's CSV
 * table and groups its rows by their time value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Empty.preform.enemy;
using Empty.preform.enemy.ant_doctor;
using Empty.preform.enemy.antspider_brood;
using Empty.preform.enemy.antspider_queen;
using Empty.preform.enemy.badbat;
using Empty.preform.enemy.bone_crusher;
using Empty.preform.enemy.fat_bat;
using Empty.preform.enemy.fire_mage;
using Empty.preform.enemy.gladiator;
using Empty.preform.enemy.sword_skeleton;
using Empty.preform.enemy.spikey;
using Empty.preform.enemy.shark;
using Empty.preform.enemy.slurp;
using Empty.preform.enemy.stinger;
using Empty.preform.util;
using Empty.preform.vo;
using Godot;

namespace Empty.preform.global_node.enemy_node;

// 敌人生成工具类
public class CreateEnemyUtil
{
	private readonly List<string> _enemy = [
		AntspiderBrood.Path,
		AntspiderQueen.Path,
		BadBat.Path,
		BoneCrusher.Path,
		Spikey.Path,
		Stinger.Path,
		FatBat.Path,
		Slurp.Path,
		SwordSkeleton.Path,
		Shark.Path,
		AntDoctor.Path,
		Gladiator.Path
	];

	private readonly List<string> _boss = [
		FireMage.Path,
	];

	/// <summary>
	/// Maps a scene file name without its extension to the full path, covering both the normal list
	/// and the boss list.
	/// </summary>
	private readonly Dictionary<string,string> _enemyName;
	public CreateEnemyUtil()
	{
		_enemyName = new Dictionary<string, string>();
		// Captures the last path segment before ".tscn", ignoring case, so for "a/b/Foo.tscn"
		// group 1 is "Foo"; paths that don't end in .tscn are left out of the map.
		var regex = new Regex(@"([^/\\]+)\.tscn$", RegexOptions.IgnoreCase);
		foreach (var item in _enemy)
		{
			var match = regex.Match(item);
			if (match is { Success: true, Groups.Count: > 1 })
			{
				// 获取捕获组中的文件名
				var fileName = match.Groups[1].Value;
				// Add throws on a repeated key, so every scene file name must be unique across
				// both lists.
				_enemyName.Add(fileName, item);
			}
		}

		foreach (var item in _boss)
		{
			var match = regex.Match(item);
			if (match is { Success: true, Groups.Count: > 1 })
			{
				// 获取捕获组中的文件名
				var fileName = match.Groups[1].Value;
				_enemyName.Add(fileName, item);
			}
		}
	}

	public BaseEnemy CreateEnemy(int level, int sec)
	{
		// 每6关且时间为150秒的倍数时生成boss
		if (level % 6 == 0 && sec % 150 == 0)
		{
			// Level 12 at second 300 gives a boss, while level 12 at second 299 or level 13 at any
			// second gives a normal enemy; level 0 also passes the check. GD.RandRange includes
			// both ends, hence Count - 1.
			return InstantiateEnemy(_boss[GD.RandRange(0, _boss.Count - 1)]);
		}

		return InstantiateEnemy(_enemy[GD.RandRange(0, _enemy.Count - 1)]);
	}

	private BaseEnemy InstantiateEnemy(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}

		return GD.Load<PackedScene>(path).Instantiate<BaseEnemy>();
	}

	/// <summary>
	/// 根据名称标记生成敌人
	/// AllEnemy
	/// AllBoss
	/// EnemyName
	/// EnemyName|EnemyName|EnemyName
	/// </summary>
	/// <param name="name"></param>
	/// <param name="count"></param>
	/// <returns></returns>
	public List<BaseEnemy> CreateEnemyByName(string name, int count)
	{
		var enemyList = new List<BaseEnemy>();
		for (var i = 0; i < count; i++)
		{
			string path;
			switch (name)
			{
				case "AllEnemy":
					path = _enemy[GD.RandRange(0, _enemy.Count - 1)];
					break;
				case "AllBoss":
					path = _boss[GD.RandRange(0, _boss.Count - 1)];
					break;
				//还有复合的规则,使用 | 取出再随机
				default:
				{
					if (name.Contains("|"))
					{
						var enemyNames = name.Split("|");
						// Each enemy of the batch is a new random pick from the list.
						var enemyName = enemyNames[GD.RandRange(0, enemyNames.Length - 1)];
						// Names must match map keys exactly, so a name that isn't listed, or one
						// with spaces around "|", throws KeyNotFoundException.
						path = _enemyName[enemyName];
					}
					else
					{
						path = _enemyName[name];
					}

					break;
				}
			}

			var enemy = InstantiateEnemy(path);
			if (enemy != null)
			{
				enemyList.Add(enemy);
			}
		}

		return enemyList;
	}
	
	public Dictionary<int,List<LevelDataItem>> InitLevelData(int level)
	{
		GD.Print("初始化关卡数据", level);
		var res = new CsvReaderUtil().ParseCsv<LevelDataItem>($"res://assets/data/level/level_{level}.txt");
		// 检查解析数据
		if (res.Count == 0)
		{
			// An empty table gives null rather than an empty map, which GlobalEnemyNode treats as
			// having no level table.
			return null;
		}
		
		var data = new Dictionary<int,List<LevelDataItem>>();
		foreach (var item in res)
		{
			// 按照时间拆分
			if (!data.TryGetValue(item.Time, out var value))
			{
				// Rows sharing a time value collect in one list, in file order.
				data.Add(item.Time, [item]);
			}
			else
			{
				value.Add(item);
			}
		}
		
		return data;
	}
}
