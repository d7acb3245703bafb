using Godot;
using Godot.Collections;
using Empty.preform.global_node.weapon_node;
using Empty.preform.global_node.game_data;
namespace Empty.vo;

/// <summary>
/// 场景数据类，用于存储游戏场景中的各种数据和状态
/// </summary>
public partial class SceneData : Resource
{
    #region 基础游戏数据
    /// <summary>
    /// 标记场景是否为干净状态
    /// </summary>
    [Export]
    public bool IsClean;
    
    /// <summary>
    /// 地图场景资源
    /// </summary>
    [Export]
    public PackedScene MapScene;

    /// <summary>
    /// 金币总和
    /// </summary>
    [Export]
    public int CoinsSum;

    /// <summary>
    /// 关卡奖励
    /// </summary>
    [Export]
    public int LevelReward;
    
    /// <summary>
    /// 击杀总数
    /// </summary>
    [Export]
    public int KillsSum;

    /// <summary>
    /// 当前持有的金币数量
    /// </summary>
    [Export]
    public int Coins;
    
    /// <summary>
    /// 当前关卡编号
    /// </summary>
    [Export]
    public int LevelNum;
    #endregion

    #region 武器相关数据
    /// <summary>
    /// 当前装备的武器字典，value为武器名称
    /// </summary>
    [Export]
    public Dictionary<int, WeaponNames> CurrentWeapon;
    
    /// <summary>
    /// 格子状态数据字典，value为该格子的状态数据数组
    /// </summary>
    [Export]
    public Dictionary<int, Array> Grids;

    /// <summary>
    /// 地图武器资源字典，value为武器的PackedScene资源
    /// </summary>
    [Export]
    public Dictionary<string, PackedScene> MapWeapons;

    /// <summary>
    /// 建筑类型列表
    /// </summary>
    [Export]
    public Array<PackedScene> Builds;

    /// <summary>
    /// 是否使用全部武器
    /// </summary>
    [Export]
    public bool UseAllWeapons;

    /// <summary>
    /// 游戏模式
    /// </summary>
    [Export]
    public GameModel GameModel;
    #endregion

    #region 技能相关数据
    /// <summary>
    /// 技能数量
    /// </summary>
    [Export]
    public int SkillCount;

    /// <summary>
    /// 技能商店数量
    /// </summary>
    [Export]
    public int SkillShopCount;

    /// <summary>
    /// 已购买的技能资源列表
    /// </summary>
    [Export]
    public Array<PackedScene> BoughtSkills;

    /// <summary>
    /// 当前使用的技能字典，value为技能资源
    /// </summary>
    [Export]
    public Dictionary<string, PackedScene> UsingSkills;
    #endregion
}
