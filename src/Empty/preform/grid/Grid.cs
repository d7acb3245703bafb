/*
 * Builds a 4x4 game board from base panels and GridBox cells inside a Godot CanvasLayer,
 * registering each cell with the global weapon node by row and column. Pointer releases and other
 * input events go to a GridUtil helper. On ready, the board either restores saved level, coins,
 * weapons and bought skills, or starts fresh with 50 coins, level 1 and one weapon. It also runs
 * the skill bar, which holds purchased skills up to the global skill count and can pack them back
 * into scenes for saving. Global signals keep the level and time labels up to date.
 */
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.grid.coin;
using Empty.preform.player_skill.skills;
using Empty.preform.ui.pause;
using Empty.preform.weapon;
using Empty.vo;
using Godot;

namespace Empty.preform.grid;

public partial class Grid : CanvasLayer
{
	/// <summary>
	/// 大小
	/// </summary>
	public static Vector2 GridBoxSize = Vector2.Zero;

	/// <summary>
	/// 格子的间距
	/// </summary>
	private float _border = 5;

	/// <summary>
	/// 游戏面板
	/// </summary>
	[Export]
	private Panel _panel;

	/// <summary>
	/// 等级
	/// </summary>
	[Export]
	private Label _levelLabel;

	/// <summary>
	/// 游戏时间
	/// </summary>
	[Export]
	private Label _gameTimeLabel;

	/// <summary>
	/// 技能栏
	/// </summary>
	[Export]
	private HBoxContainer _skillSlotContainer;

	/// <summary>
	/// 技能栏
	/// </summary>
	[Export]
	private HBoxContainer _skillContainer;

	/// <summary>
	/// 声音
	/// </summary>
	[Export]
	private AudioStreamPlayer2D _slideSound;

	/// <summary>
	/// 声音
	/// </summary>
	[Export]
	private AudioStreamPlayer2D _failedSound;

	/// <summary>
	/// 硬币统计
	/// </summary>
	[Export]
	private CoinCount _coinCount;

	/// <summary>
	/// 格子的个数
	/// </summary>
	private int _boxCount = 4;

	private GridUtil _gridUtil;

	private GlobalWeaponNode _globalWeaponNode;

	private GlobalGameData _globalGameData;

	// 基础硬币步长
	private int _stepCoin = 5;

	private bool _gaming = false;

	private bool _showInfo = false;

	private Tween _tweenStep;
	private PackedScene _pausePageScene = GD.Load<PackedScene>("res://preform/ui/pause/PausePage.tscn");

	private Vector2 _startPos = Vector2.Zero;

	private float _spawnTime = 0;

	private Vector2 _targetPos = Vector2.Zero;

	public override void _Ready()
	{
		base._Ready();
		_globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
		_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		// Registers this grid globally so other nodes can reach it through GlobalGameData.
		_globalGameData.GameGrid = this;
		_globalWeaponNode.Connect(GlobalWeaponNode.SignalName.WeaponInfo,
			Callable.From((bool show) => { _showInfo = show; }));
		_globalGameData.Connect(GlobalGameData.SignalName.GameTimeUpdate,
			Callable.From((int t) => { UpdateGameTime(t); }));
		_globalGameData.Connect(GlobalGameData.SignalName.GameNextLevel,
			Callable.From((int t) => { GameNextLevel(t); }));
		_globalGameData.GameFailed = false;
		// Must be created before InitBaseBox, which uses it to create the base panels.
		_gridUtil = new GridUtil(_globalWeaponNode, _globalGameData, _slideSound, _failedSound);
		// Cell size is the panel minus five borders, split four ways. For example, a 425-wide
		// panel gives (425 - 5*5) / 4 = 100. It is static and is set before any cell or weapon is
		// sized.
		GridBoxSize = (_panel.Size - new Vector2(_border, _border) * (_boxCount + 1)) / _boxCount;
		// 初始化格子
		InitBaseBox();
		// 是否继续
		if (_globalGameData.IsContinue)
		{
			ContinueGame();
			// Skips the fresh-game setup, so a continued game gets no new coins, level or starting
			// weapon.
			return;
		}

		_globalGameData.InitCoinCount(50);
		_globalGameData.SetGameLevel(1);
		// 武器
		BaseWeapon weapon = _globalWeaponNode.GetFirstWeapon();
		_globalWeaponNode.AddRandomBox(weapon);
		weapon.ChangeSize(GridBoxSize);
		// 技能栏
		UpdateSkillCount();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void InitBaseBox()
	{
		for (int w = 0; w < _boxCount; w++)
		{
			for (int h = 0; h < _boxCount; h++)
			{
				// 初始化底板
				Panel baseGrid = _gridUtil.CreateBaseGrid(GridBoxSize);
				// Each cell is offset by its index times the cell size plus one border per gap.
				// For example, w=2 with size 100 gives 2*100 + 3*5 = 215.
				baseGrid.Position = new Vector2(
					w * baseGrid.Size.X + (w + 1) * (_border),
					h * baseGrid.Size.Y + (h + 1) * (_border)
				);
				_panel.AddChild(baseGrid);
				// 初始化格子
				var gridBox = new GridBox(baseGrid.Position, this, $"{w}--{h}");
				// The same cell is listed both in row h and in column w.
				_globalWeaponNode.AddHorizontalBox(h, gridBox);
				_globalWeaponNode.AddVerticalBox(w, gridBox);
				AddChild(gridBox);
			}
		}
	}

	private void GameNextLevel(int level)
	{
		_levelLabel.Text = $"Level: {level}";
	}

	private void UpdateGameTime(int time)
	{
		_gameTimeLabel.Text = $"{time}";
	}

	public override void _Input(InputEvent @event)
	{
		if (@event.IsActionPressed("click"))
		{
			_startPos = GetViewport().GetMousePosition();
			// The press position and time in milliseconds are kept so that TouchMove can judge the
			// swipe on release.
			_spawnTime = Time.GetTicksMsec();
		}
		else if (@event.IsActionReleased("click"))
		{
			// info 模式不生效
			if (_showInfo)
			{
				// Info mode blocks only pointer releases, not keyboard input.
				return;
			}

			// Every event that is neither a click press nor a click release falls through to
			// KeyBoardMove.
			_gridUtil.TouchMove(_spawnTime, _startPos, GetViewport().GetMousePosition());
		}
		else
		{
			// 键盘操作
			_gridUtil.KeyBoardMove(@event);
		}
	}

	public (int, float) GetBoxCount()
	{
		return (_boxCount, _border);
	}

	public void AddWeapon(BaseWeapon weapon)
	{
		_panel.AddChild(weapon);
	}


	private void pause_button_pressed()
	{
		AddChild(_pausePageScene.Instantiate<PausePage>());
	}


	private void ContinueGame()
	{
		SceneData gameSceneData = _globalGameData.GameSceneData;

		// With no saved data nothing is restored, and because _Ready returns after this call, no
		// defaults are applied either.
		if (gameSceneData == null)
		{
			return;
		}

		UpdateSkillCount();

		_globalGameData.SetGameLevel(gameSceneData.LevelNum);
		_globalGameData.InitCoinCount(gameSceneData.Coins);

		// 加载存档数据
		var hBoxes = _globalWeaponNode.GetHBoxes();
		foreach (var data in gameSceneData.Grids)
		{
			// data.Key picks the row and index picks the cell in that row. Values that do not
			// parse as a WeaponNames value leave their cell empty.
			for (var index = data.Value.Count - 1; index >= 0; index--)
			{
				var d = data.Value[index];
				if (System.Enum.TryParse(d.ToString(), out WeaponNames weaponName))
				{
					var baseWeapon = _globalWeaponNode.GetWeaponNode(weaponName);
					hBoxes[data.Key][index].AddWeapon(baseWeapon);
					baseWeapon.ChangeSize(GridBoxSize);
				}
			}
		}

		foreach (var skill in gameSceneData.BoughtSkills)
		{
			AddSkill(skill.Instantiate<BaseSkill>());
		}
	}

	/// <summary>
	/// 获取已有技能数量
	/// </summary>
	/// <returns></returns>
	public int GetSkillSlotCount()
	{
		// Counts the skills held, not the empty slot icons.
		return _skillContainer.GetChildren().Count;
	}


	/// <summary>
	/// 增加技能
	/// </summary>
	public bool AddSkill(BaseSkill skill)
	{
		var children = _skillContainer.GetChildren();
		// A Manual skill whose type is already in the bar adds its UseCountMax to the existing
		// one. The passed instance is then not added to the bar.
		if (skill.SkillUseType == BaseSkill.SkillType.Manual)
		{
			foreach (var VARIABLE in children)
			{
				if (VARIABLE is BaseSkill baseSkill)
				{
					if (baseSkill.GetType() == skill.GetType())
					{
						// 增加次数
						baseSkill.UpdateUseCount(skill.UseCountMax);
						return true;
					}
				}
			}
		}

		// For example, with SkillCount 3 and three skills held, the call shows a tip and returns
		// false.
		if (children.Count >= _globalGameData.SkillCount)
		{
			_globalGameData.ShowTips("技能槽已满");
			return false;
		}

		// 删除父节点
		skill.GetParent()?.RemoveChild(skill);
		skill.Show();
		_skillContainer.AddChild(skill);
		// 补间
		Tween tween = CreateTween().SetLoops(3);
		tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
		// Fades alpha from 0 to 1 over 0.2 seconds, looped three times, so the new skill blinks
		// three times.
		tween.TweenProperty(skill, "modulate", new Color(1, 1, 1, 1), 0.2f).From(new Color(1, 1, 1, 0));
		return true;
	}

	/// <summary>
	/// 技能栏
	/// </summary>
	public void UpdateSkillCount()
	{
		foreach (var child in _skillSlotContainer.GetChildren())
		{
			// QueueFree removes nodes at the end of the frame. The new slots, one per SkillCount,
			// replace the old ones from then on.
			child.QueueFree();
		}

		for (int i = 0; i < _globalGameData.SkillCount; i++)
		{
			TextureRect slot = new TextureRect();
			slot.Texture = GD.Load<Texture2D>("res://assets/images/skill/icon_na.png");
			slot.CustomMinimumSize = new Vector2(40, 40);
			_skillSlotContainer.AddChild(slot);
		}
	}

	/// <summary>
	/// 获取已经购买的技能
	/// </summary>
	/// <returns></returns>
	public Godot.Collections.Array<PackedScene> GetBoughtSkills()
	{
		Godot.Collections.Array<PackedScene> skillPath = new Godot.Collections.Array<PackedScene>();
		foreach (var child in _skillContainer.GetChildren())
		{
			if (child is BaseSkill item)
			{
				PackedScene packedScene = new PackedScene();
				// Each held skill is packed into its own scene, which ContinueGame later
				// instantiates and passes to AddSkill.
				packedScene.Pack(item);
				skillPath.Add(packedScene);
			}
		}

		return skillPath;
	}
}
