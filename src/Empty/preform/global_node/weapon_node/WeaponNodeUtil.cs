/*
 * Holds the weapon catalog, all built once in the constructor: tiers keyed by powers of two from 2
 * to 512, each listing weapon names. Reverse lookups map each weapon to its tier, each tier to a
 * display color, and each weapon to its loaded scene. An upgrade finds the weapon's tier and
 * returns a scene from the tier twice as high. That scene is drawn at random from the pool or
 * taken from the per-tier current choices, which callers read and replace as a whole.
 */
using System;
using System.Collections.Generic;
using Empty.preform.weapon.attack_speed_gem;
using Empty.preform.weapon.bmg50;
using Empty.preform.weapon.boomerang;
using Empty.preform.weapon.big_goob;
using Empty.preform.weapon.bow;
using Empty.preform.weapon.clock;
using Empty.preform.weapon.dagger;
using Empty.preform.weapon.fn509;
using Empty.preform.weapon.gem_blue;
using Empty.preform.weapon.gem_green;
using Empty.preform.weapon.gem_red;
using Empty.preform.weapon.gem_yellow;
using Empty.preform.weapon.laser_cannon;
using Empty.preform.weapon.m1911;
using Empty.preform.weapon.mac11;
using Empty.preform.weapon.octopus;
using Empty.preform.weapon.repair_hand;
using Empty.preform.weapon.revolver;
using Empty.preform.weapon.rotating_blade;
using Empty.preform.weapon.shock_staff;
using Empty.preform.weapon.slingshot;
using Empty.preform.weapon.staff;
using Empty.preform.weapon.star;
using Empty.preform.weapon.stone_factory;
using Empty.preform.weapon.vector;
using Empty.preform.weapon.wormhole;
using Godot;

namespace Empty.preform.global_node.weapon_node;



public class WeaponNodeUtil
{
	/// <summary>
	/// Colors are handed out to tiers in order, so this palette must hold at least as many entries
	/// as there are tiers or InitTagColor indexes past its end.
	/// </summary>
	private readonly Godot.Collections.Array<Color> _colorLibrary = new();

	private readonly Godot.Collections.Dictionary<int, Godot.Collections.Array<WeaponNames>> _tagWeapons = new();
	private readonly Godot.Collections.Dictionary<WeaponNames, int> _weaponTag = new();
	private readonly Godot.Collections.Dictionary<int, Color> _tagColor = new(); // 武器系标签颜色

	private readonly Godot.Collections.Dictionary<WeaponNames, PackedScene> _weaponScenes = new();

	// 需要本地存储的变量...
	private Godot.Collections.Dictionary<int, WeaponNames> _currentWeapon = new();

	public WeaponNodeUtil()
	{
		// Colors must exist before InitTagWeapon, which assigns them to tiers at its end.
		InitColorLibrary();
		InitTagWeapon();
		InitWeaponScene();
	}

	public Godot.Collections.Array<WeaponNames> GetWeaponNames(int tag)
	{
		// Throws for a tier not in the table; valid tiers are 2, 4, 8 and so on up to 512.
		return _tagWeapons[tag];
	}

	// 获取初始武器 随机获取 弹弓
	public PackedScene GetFirstWeapon(bool useAll)
	{
		if (useAll)
		{
			var weaponsPool = _tagWeapons[2];
			// GD.RandRange with ints includes both ends, hence the upper bound of Count - 1.
			var weaponName = weaponsPool[GD.RandRange(0, weaponsPool.Count - 1)];
			return _weaponScenes[weaponName];
		}
		else
		{
			var currentName = _currentWeapon[2];
			return _weaponScenes[currentName];
		}
	}


	// 升级武器
	public PackedScene LevelUpWeaponScene(WeaponNames weaponName, bool useAll)
	{
		// Example: Dagger is tier 4, so its upgrade comes from tier 8, GemBlue or Staff at random
		// when useAll is set, otherwise whatever _currentWeapon[8] holds.
		var tag = _weaponTag[weaponName];

		if(!useAll)
		{
			// Above the top tier of 512 no current weapon is set, so null is returned as below.
			if (!_currentWeapon.TryGetValue(tag * 2, out var currentWeaponName)) return null;
			return _weaponScenes[currentWeaponName];
		}

		// A tier 512 weapon looks up 1024, which is absent, so null comes back and the move code
		// treats the pair as unable to merge.
		if (_tagWeapons.TryGetValue(tag * 2, out var weapons))
		{
			var name = weapons[GD.RandRange(0, weapons.Count - 1)];
			return _weaponScenes[name];
		}

		return null;
	}

	// 获取武器相关的标签
	public (int, Color) TagColor(WeaponNames weaponName)
	{
		var tag = _weaponTag[weaponName];
		return (tag, _tagColor[tag]);
	}

	private void InitTagWeapon()
	{
		// 2以最小场景为单位;
		_tagWeapons.Add(2, new Godot.Collections.Array<WeaponNames> { WeaponNames.Slingshot });
		_tagWeapons.Add(4, new Godot.Collections.Array<WeaponNames> { WeaponNames.Dagger, WeaponNames.Bow });
		_tagWeapons.Add(8,
			new Godot.Collections.Array<WeaponNames> { WeaponNames.GemBlue, WeaponNames.Staff });
		_tagWeapons.Add(16,
			new Godot.Collections.Array<WeaponNames>
				{ WeaponNames.GemRed, WeaponNames.Revolver, WeaponNames.StoneFactory });
		_tagWeapons.Add(32,
			new Godot.Collections.Array<WeaponNames>
			{
				WeaponNames.GemGreen, WeaponNames.M1911, WeaponNames.Boomerang, WeaponNames.RotatingBlade,
			});
		_tagWeapons.Add(64,
			new Godot.Collections.Array<WeaponNames> { WeaponNames.Fn509, WeaponNames.Clock, WeaponNames.RepairHand });
		_tagWeapons.Add(128, new Godot.Collections.Array<WeaponNames>
		{
			WeaponNames.Star, WeaponNames.Mac11, WeaponNames.GemYellow, WeaponNames.ShockStaff,
		});
		_tagWeapons.Add(256, new Godot.Collections.Array<WeaponNames>
		{
			WeaponNames.Vector, WeaponNames.Octopus, WeaponNames.Wormhole, WeaponNames.AttackSpeedGem,
		});
		_tagWeapons.Add(512, new Godot.Collections.Array<WeaponNames>
		{
			WeaponNames.Bmg50, WeaponNames.BigGoob, WeaponNames.LaserCannon,
		});

		// The reverse map and colors are derived from the tiers, so they are built after every
		// tier is added.
		InitWeaponTag();
		InitTagColor();
	}

	// 根据武器标签的系列，分配成组的武器
	private void InitWeaponTag()
	{
		foreach (var tag in _tagWeapons)
		{
			var num = tag.Key;
			foreach (var weapon in tag.Value)
			{
				// TryAdd keeps a weapon's first tier if it appears in two lists, instead of
				// throwing.
				_weaponTag.TryAdd(weapon, num);
			}
		}
	}

	// 系统赋予参数
	private void InitWeaponScene() // 武器作为数据存在，但是想同一批系列有不同的设计
	{
		// Scenes load eagerly at construction; Add throws if a name is registered twice, and a
		// name left out here makes every scene lookup for it throw.
		_weaponScenes.Add(WeaponNames.Slingshot, GetWeaponScene(Slingshot.Path));
		_weaponScenes.Add(WeaponNames.Dagger, GetWeaponScene(WeaponDagger.Path));
		_weaponScenes.Add(WeaponNames.GemBlue, GetWeaponScene(WeaponGemBlue.Path));
		_weaponScenes.Add(WeaponNames.Bow, GetWeaponScene(WeaponBow.Path));
		_weaponScenes.Add(WeaponNames.GemRed, GetWeaponScene(WeaponGemRed.Path));
		_weaponScenes.Add(WeaponNames.Revolver, GetWeaponScene(WeaponRevolver.Path));
		_weaponScenes.Add(WeaponNames.GemGreen, GetWeaponScene(WeaponGemGreen.Path));
		_weaponScenes.Add(WeaponNames.M1911, GetWeaponScene(WeaponM1911.Path));
		_weaponScenes.Add(WeaponNames.Fn509, GetWeaponScene(WeaponFn509.Path));
		_weaponScenes.Add(WeaponNames.Mac11, GetWeaponScene(WeaponMac11.Path));
		_weaponScenes.Add(WeaponNames.Vector, GetWeaponScene(WeaponVector.Path));
		_weaponScenes.Add(WeaponNames.Bmg50, GetWeaponScene(WeaponBmg50.Path));
		_weaponScenes.Add(WeaponNames.Boomerang, GetWeaponScene(Boomerang.Path));
		_weaponScenes.Add(WeaponNames.GemYellow, GetWeaponScene(GemYellow.Path));
		_weaponScenes.Add(WeaponNames.Staff, GetWeaponScene(WeaponStaff.Path));
		_weaponScenes.Add(WeaponNames.Star, GetWeaponScene(WeaponStar.Path));
		_weaponScenes.Add(WeaponNames.LaserCannon, GetWeaponScene(LaserCannon.Path));
		_weaponScenes.Add(WeaponNames.StoneFactory, GetWeaponScene(StoneFactory.Path));
		_weaponScenes.Add(WeaponNames.Clock, GetWeaponScene(WeaponClock.Path));
		_weaponScenes.Add(WeaponNames.RepairHand, GetWeaponScene(RepairHand.Path));
		_weaponScenes.Add(WeaponNames.BigGoob, GetWeaponScene(BigGoob.Path));
		_weaponScenes.Add(WeaponNames.RotatingBlade, GetWeaponScene(RotatingBlade.Path));
		_weaponScenes.Add(WeaponNames.AttackSpeedGem, GetWeaponScene(AttackSpeedGem.Path));
		_weaponScenes.Add(WeaponNames.Wormhole, GetWeaponScene(Wormhole.Path));
		_weaponScenes.Add(WeaponNames.Octopus, GetWeaponScene(Octopus.Path));
		_weaponScenes.Add(WeaponNames.ShockStaff, GetWeaponScene(ShockStaff.Path));
	}

	private PackedScene GetWeaponScene(string path)
	{
		return GD.Load<PackedScene>(path);
	}

	public PackedScene GetWeaponScene(WeaponNames weaponName)
	{
		return  _weaponScenes[weaponName];
	}

	private void InitTagColor()
	{
		var index = 0;
		// Godot dictionaries keep insertion order, so tier 2 takes the first color, tier 4 the
		// second, and so on.
		foreach (var tag in _tagWeapons.Keys)
		{
			_tagColor.Add(tag, _colorLibrary[index]);
			index += 1;
		}
	}

	private void InitColorLibrary()
	{
		_colorLibrary.Add(Color.Color8(136, 120, 107));
		_colorLibrary.Add(Color.Color8(137, 106, 78));
		_colorLibrary.Add(Color.Color8(118, 71, 55));
		_colorLibrary.Add(Color.Color8(101, 53, 31));
		// 蓝色系列;
		_colorLibrary.Add(Color.Color8(112, 131, 135));
		_colorLibrary.Add(Color.Color8(67, 98, 116));
		_colorLibrary.Add(Color.Color8(39, 67, 89));
		_colorLibrary.Add(Color.Color8(31, 52, 79));
		_colorLibrary.Add(Color.Color8(138, 111, 144));
		_colorLibrary.Add(Color.Color8(130, 65, 124));
		_colorLibrary.Add(Color.Color8(75, 43, 106));
	}

	public Godot.Collections.Dictionary<int, WeaponNames> GetCurrentWeapon()
	{
		// Returns the live dictionary, not a copy, so changes made by the caller alter later
		// weapon choices here.
		return _currentWeapon;
	}

	public void SetCurrentWeapon(Godot.Collections.Dictionary<int, WeaponNames> currentWeapon)
	{
		// Stores the caller's dictionary by reference; keys are tiers and values the weapon chosen
		// for that tier.
		_currentWeapon = currentWeapon;
	}
}
