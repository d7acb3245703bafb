/*
 * Keeps the state of one run of the game on a CanvasLayer: coins, level, countdown time, kill
 * count and skill slot counts. It reports changes through Godot signals. _Ready creates a
 * one-second timer, applies the saved audio and vibration settings from a ConfigFile, and loads
 * the persistent user data, including unlocked weapons and time-limited reward weapons. During a
 * run, UpdateCoin, StepExpend and CanMove guard spending, SetGameLevel and InitGameTime start a
 * level, and EmitSignalGameClearSend or GameFinished end it. A run is saved as a SceneData
 * resource by packing the current map node, and InitGameData restores it and sets IsContinue.
 */
using System;
using Godot;
using Godot.Collections;
using Empty.preform.global_node.weapon_node;
using Empty.preform.ui;
using Empty.preform.game_map;
using Empty.preform.grid;
using Empty.preform.player_skill.skills;
using Empty.preform.player_skill.util;
using Empty.preform.ui.game_fail;
using Empty.vo;



namespace Empty.preform.global_node.game_data;


public partial class GlobalGameData : CanvasLayer
{
    [Export] private Label _tipsLabel;
    public Grid GameGrid { get; set; }
    [Signal]
    public delegate void GameCoinUpdatedEventHandler(int coinSum, int count);
    [Signal]
    public delegate void GameTimeUpdateEventHandler(int gameTime);
    [Signal]
    public delegate void GameNextLevelEventHandler(int gameLevel);
    [Signal]
    public delegate void GameClearEventHandler();
    [Signal]
    public delegate void SaveGameSceneDataEventHandler();
    public bool IsContinue { get; set; } = false;
    public bool GameFailed { get; set; } = false;
    // 选择的地图路径
    private string _selectMapPath;
    private BaseMap _currentMap;
    public bool MoveReady { get; set; } = false;
    public static PageName CurrentPage = PageName.None;
    private bool _gaming = false;
    private Timer _timer;
    private int _gameTime = 0;
    private int _gameLevel = 0;
    /// <summary>
    /// Coins charged per move by StepExpend and checked by CanMove.
    /// </summary>
    private int _stepCoin = 5;
    /// <summary>
    /// Spendable balance, whereas _coinSum counts every coin gained in the run and _coinLevelSum
    /// only those gained since the last SetGameLevel.
    /// </summary>
    private int _coinCount = 0;
    public int LevelRewards { get; private set; } = 50;
    private int _killCount = 0;
    private int _coinSum = 0;
    // 关卡的硬币总数
    private int _coinLevelSum = 0;
    // 游戏开始背包的技能数量
    public int SkillCount { get; set; } = 2;
    // 小金库的技能数量
    public int SkillShopCount { get; set; } = 3;

    /// <summary>
    /// Loaded when the instance is constructed; GameFinished instantiates it.
    /// </summary>
    private PackedScene _gameOverScene = GD.Load<PackedScene>("res://preform/ui/game_fail/GameFail.tscn");
    public SceneData GameSceneData = null;

    public Array<WeaponNames> BaseWeapons = new()
    {
        WeaponNames.Slingshot,
        WeaponNames.Dagger,
        WeaponNames.GemBlue,
        WeaponNames.Revolver,
        WeaponNames.Boomerang,
        WeaponNames.RepairHand,
        WeaponNames.Mac11,
        WeaponNames.AttackSpeedGem,
        WeaponNames.Bmg50
    };

    /// <summary>
    /// Maps each weapon to an expiry time in Unix seconds. LoadUserData replaces this with the
    /// dictionary held by UserData, and SaveUserData writes it back.
    /// </summary>
    private Dictionary<WeaponNames, long> _rewardWeapons = new();
    public static bool Vibrate = true;

    private static readonly string ConfigPath = "user://user_setting.cfg";


    private UserData _userGameData;

    public GameModel CurrentGameModel { get; set; }

    /// <summary>
    /// 游戏初始化
    /// </summary>
    public override void _Ready()
    {
        base._Ready();
        _timer = new Timer();
        AddChild(_timer);
        _timer.WaitTime = 1f;
        // Timer is not one-shot, so TimerTimeout runs every second until stopped.
        _timer.Connect(Timer.SignalName.Timeout, Callable.From(TimerTimeout));
        InitUserSetting();
        LoadUserData();
        SkillUtil.GetAllSubclassesCached<BaseSkill>();
    }

    public void UpdateLevelRewards(int count)
    {
        LevelRewards += count;
    }

    public bool EnoughMoney(int count)
    {
        // Only checks the balance and never deducts; a refusal is signalled the same way
        // UpdateCoin signals it.
        if (_coinCount < count)
        {
            EmitSignal(SignalName.GameCoinUpdated, -1, 0);
            return false;
        }

        return true;
    }


    /// <summary>
    /// 添加技能数
    /// </summary>
    /// <returns></returns>
    public bool AddSkillCount()
    {
        // Capped at 4 slots. GameGrid must already be set, because it is told to refresh.
        if (SkillCount < 4)
        {
            SkillCount++;
            GameGrid.UpdateSkillCount();
            return true;
        }

        return false;
    }

    public bool AddSkillShopCount()
    {
        if (SkillShopCount < 4)
        {
            SkillShopCount++;
            return true;
        }

        return false;
    }

    public void UpdateCoin(int count)
    {
        // 此时不够钱
        if (_coinCount + count < 0)
        {
            EmitSignal(SignalName.GameCoinUpdated, -1, 0);
            return;
        }


        // Only gains raise the run and level totals, so spending never lowers them; a count of 10
        // on a balance of 20 gives 30 and adds 10 to both totals.
        if (count > 0)
        {
            _coinSum += count;
            _coinLevelSum += count;
        }

        _coinCount += count;
        EmitSignal(SignalName.GameCoinUpdated, _coinCount, count);
    }

    public void StepExpend()
    {
        // With _stepCoin at 5, a balance of 12 becomes 7, while a balance of 4 is refused and
        // stays at 4.
        UpdateCoin(-_stepCoin);
    }

    public int GetGameCoin()
    {
        return _coinCount;
    }

    public void InitCoinCount(int coin)
    {
        _coinCount = coin;
        // Emits the new balance as both values, not as a change.
        EmitSignal(SignalName.GameCoinUpdated, _coinCount, coin);
    }

    /// <summary>
    /// 判断硬币数量是否能进行移动
    /// </summary>
    /// <returns></returns>
    public bool CanMove()
    {
        // Uses the same threshold as StepExpend, so if the balance has not changed, the next
        // StepExpend will succeed.
        if (_coinCount < _stepCoin)
        {
            EmitSignal(SignalName.GameCoinUpdated, -1, 0);
            return false;
        }

        return true;
    }

    public void SetGameLevel(int level)
    {
        _gameLevel = level;
        EmitSignal(SignalName.GameNextLevel, _gameLevel);
        // Starting a level marks the run as active and resets only the per-level coin total; the
        // run totals carry over.
        _gaming = true;
        _coinLevelSum = 0;
    }

    public int GetGameLevel()
    {
        return _gameLevel;
    }

    public void EmitSignalGameClearSend()
    {
        _timer.Stop();
        _gameLevel = 0;
        _gaming = false;
        _gameTime = 0;
        _coinSum = 0;
        _killCount = 0;
        SkillCount = 2;
        SkillShopCount = 3;
        EmitSignal(SignalName.GameClear);
    }

    public void GameFinished()
    {
        GameFailed = true;
        // The fail screen and GameClear appear only when a run was active, so repeated calls show
        // one screen, while GameFailed is set every time.
        if (_gaming)
        {
            EmitSignal(SignalName.GameClear);
            var gameFail = _gameOverScene.Instantiate<GameFail>();
            AddChild(gameFail);
        }

        _gaming = false;
        _timer.Stop();
    }

    public void InitGameTime(int time = 30, bool startTimer = true)
    {
        _gameTime = time;
        // Passing startTimer false shows the time without starting the countdown.
        if (startTimer) _timer.Start();
        EmitSignal(SignalName.GameTimeUpdate, time);
    }

    public bool IsGaming()
    {
        return _gaming;
    }

    public void SetGaming(bool gaming)
    {
        _gaming = gaming;
    }

    private void TimerTimeout()
    {
        // Counts down once per second. At zero or below the timer stops, but the value is still
        // emitted so listeners see it; starting from 30, it stops on the 30th tick.
        _gameTime--;
        if (_gameTime <= 0)
        {
            _timer.Stop();
        }

        EmitSignal(SignalName.GameTimeUpdate, _gameTime);
    }

    private int GetStepCoin()
    {
        return _stepCoin;
    }

    public PageName GetCurrentPage()
    {
        return CurrentPage;
    }

    public void SetSelectMapPath(string path)
    {
        _selectMapPath = path;
    }

    public string GetSelectMapPath()
    {
        return _selectMapPath;
    }

    public void AddKillCount()
    {
        _killCount++;
    }

    public int GetKillCount()
    {
        return _killCount;
    }

    public int GetCoinSum()
    {
        return _coinSum;
    }

    public int GetCoinLevelSum()
    {
        return _coinLevelSum;
    }

    public void SetCurrentMap(BaseMap currentMap)
    {
        _currentMap = currentMap;
    }

    public BaseMap GetCurrentMap()
    {
        return _currentMap;
    }

    public ConfigFile GetConfigData()
    {
        var cf = new ConfigFile();
        var err = cf.Load(ConfigPath);
        // Any load error, such as a missing file, makes it save an empty config, which creates the
        // file; the empty config is returned.
        if (err != Error.Ok)
        {
            cf.Save(ConfigPath);
        }

        return cf;
    }

    public void SetConfigData(ConfigFile config)
    {
        config.Save(ConfigPath);
    }

    public void SaveUserSetting(Dictionary<UserSettingData, Variant> data)
    {
        var cf = GetConfigData();
        foreach (var item in data)
        {
            // Each value is stored under the "settings" section by its enum name and is also
            // applied at once. A true value means sound on, so the bus is muted when the value is
            // false.
            cf.SetValue("settings", item.Key.ToString(), item.Value);
            if (item.Key == UserSettingData.SoundEffect)
            {
                AudioServer.SetBusMute(AudioServer.GetBusIndex("Master"), !(bool)item.Value);
            }

            if (item.Key == UserSettingData.BgMusic)
            {
                AudioServer.SetBusMute(AudioServer.GetBusIndex("Bgm"), !(bool)item.Value);
            }

            if (item.Key == UserSettingData.Vibrate)
            {
                Vibrate = (bool)item.Value;
            }
        }

        SetConfigData(cf);
    }

    public Dictionary<UserSettingData, Variant> LoadUserData(params UserSettingData[] keys)
    {
        var config = new ConfigFile();
        config.Load(ConfigPath);
        var data = new Dictionary<UserSettingData, Variant>();
        foreach (var item in keys)
        {
            // Missing keys default to true, so with no saved file, sound, music and vibration are
            // all on. Load errors are ignored and fall back to these defaults.
            var value = config.GetValue("settings", item.ToString(), true);
            data.Add(item, value);
        }

        return data;
    }


    private void InitUserSetting()
    {
        var data = LoadUserData(UserSettingData.BgMusic, UserSettingData.SoundEffect, UserSettingData.Vibrate);
        AudioServer.SetBusMute(AudioServer.GetBusIndex("Master"), !(bool)data[UserSettingData.SoundEffect]);
        AudioServer.SetBusMute(AudioServer.GetBusIndex("Bgm"), !(bool)data[UserSettingData.BgMusic]);
        Vibrate = (bool)data[UserSettingData.Vibrate];
    }

    public void SaveGameData(SceneData sceneData)
    {
        var pack = new PackedScene();
        // PackedScene.Pack stores the map node and the descendants it owns. LevelNum is saved as
        // the current level plus one.
        pack.Pack(GetCurrentMap());
        sceneData.MapScene = pack;
        sceneData.BoughtSkills = GameGrid.GetBoughtSkills();
        sceneData.LevelNum = GetGameLevel() + 1;
        sceneData.Coins = _coinCount;
        sceneData.CoinsSum = _coinSum;
        sceneData.KillsSum = _killCount;
        sceneData.GameModel = CurrentGameModel;
        sceneData.SkillCount = SkillCount;
        sceneData.SkillShopCount = SkillShopCount;
        sceneData.LevelReward = LevelRewards;
        ResourceSaver.Save(sceneData, "user://game_data.tres");
    }

    public SceneData LoadGameData()
    {
        if (!ResourceLoader.Exists("user://game_data.tres"))
        {
            return null;
        }

        // CacheMode.Ignore reads the file from disk instead of reusing a cached copy from an
        // earlier load or save.
        return ResourceLoader.Load<SceneData>("user://game_data.tres", null, ResourceLoader.CacheMode.Ignore);
    }

    public void ClearGameData()
    {
        // Replaces the save with a resource flagged IsClean instead of deleting it, so
        // LoadGameData still finds a file afterwards.
        var res = new SceneData
        {
            IsClean = true,
        };
        ResourceSaver.Save(res, "user://game_data.tres");
    }

    public void LoadUserData()
    {
        // With no saved file, a fresh UserData is initialized, and no reward or unlocked weapons
        // are read.
        if (!ResourceLoader.Exists("user://user_data.tres"))
        {
            _userGameData = new UserData();
            _userGameData.InitGameData(this);
            return;
        }

        // A load exception is only printed, and the null check below then falls back to a new
        // UserData.
        try
        {
            _userGameData = ResourceLoader.Load<UserData>("user://user_data.tres");
        }
        catch (Exception e)
        {
            GD.Print(e.Message);
        }

        if (_userGameData == null)
        {
            _userGameData = new UserData();
        }

        // Assigns the same dictionary instance, so AddRewardWeapons edits the one that
        // SaveUserData stores.
        _rewardWeapons = _userGameData.RewardWeapon;
        _userGameData.InitGameData(this);
        foreach (var item in _userGameData.UnlockWeapon)
        {
            BaseWeapons.Add(item);
        }
    }

    public void SaveUserData()
    {
        _userGameData.RewardWeapon = _rewardWeapons;
        ResourceSaver.Save(_userGameData, "user://user_data.tres");
    }

    public UserData GetUserData()
    {
        if (_userGameData == null)
        {
            // Loads lazily if it is asked for before _Ready has run.
            LoadUserData();
        }

        return _userGameData;
    }

    private Tween _tipTween;

    public void ShowTips(string text)
    {
        _tipsLabel.Text = text;
        _tipsLabel.Show();
        // Killing the previous tween lets a new tip restart the animation instead of overlapping
        // it.
        _tipTween?.Kill();
        _tipTween = CreateTween();
        _tipTween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
        // Slides the label from x -10 to x 10 at y 30 in 0.1 s, twice. It then holds for 1 s and
        // fades the alpha to 0 over 0.5 s. Finished hides the label and restores full opacity for
        // the next tip.
        _tipTween.TweenProperty(_tipsLabel, "position", new Vector2(10, 30), 0.1f).From(new Vector2(-10, 30));
        _tipTween.TweenProperty(_tipsLabel, "position", new Vector2(10, 30), 0.1f).From(new Vector2(-10, 30));
        _tipTween.TweenInterval(1f);
        _tipTween.TweenProperty(_tipsLabel, "modulate", new Color(1, 1, 1, 0), 0.5f);
        _tipTween.Finished += () =>
        {
            _tipsLabel.Hide();
            _tipsLabel.Modulate = new Color(1, 1, 1, 1);
        };
    }


    public Array<WeaponNames> GetRewardWeapons()
    {
        Array<WeaponNames> res = new Array<WeaponNames>();
        var currentTimestamp = DateTimeOffset.Now.ToUnixTimeSeconds();
        foreach (var item in _rewardWeapons)
        {
            // A weapon is returned only while its expiry is still in the future, compared with the
            // current Unix seconds.
            if (item.Value > currentTimestamp)
            {
                res.Add(item.Key);
            }
        }

        return res;
    }

    public void AddRewardWeapons(WeaponNames weaponName)
    {
        if (_rewardWeapons.ContainsKey(weaponName))
        {
            // 5 * 60 * 60 is 18000 seconds, so the weapon lasts five hours from now. Adding the
            // same weapon again resets the expiry instead of extending it, and the change is saved
            // immediately.
            _rewardWeapons[weaponName] = DateTimeOffset.Now.ToUnixTimeSeconds() + 5 * 60 * 60;
        }
        else
        {
            _rewardWeapons.Add(weaponName, DateTimeOffset.Now.ToUnixTimeSeconds() + 5 * 60 * 60);
        }

        SaveUserData();
    }

    public void InitGameData(SceneData sceneData)
    {
        _coinSum = sceneData.CoinsSum;
        _killCount = sceneData.KillsSum;
        IsContinue = true;
        GameSceneData = sceneData;
        CurrentGameModel = sceneData.GameModel;
        SkillCount = sceneData.SkillCount;
        SkillShopCount = sceneData.SkillShopCount;
        LevelRewards = sceneData.LevelReward;
        // The map is instantiated from the saved packed scene and stored, but it is not added to
        // the tree here.
        var map = sceneData.MapScene.Instantiate<BaseMap>();
        _currentMap = map;
    }
}
