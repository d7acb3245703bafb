using Godot;
using Godot.Collections;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;

namespace Empty.vo;

/// <summary>
/// 用户数据类，用于存储玩家的游戏进度、统计数据和解锁内容
/// </summary>
public partial class UserData : Resource
{
    #region 统计数据
    /// <summary>
    /// 使用各武器击杀的敌人数量统计
    /// </summary>
    [Export]
    public Dictionary<WeaponNames, int> WeaponKillCount = new();
    
    /// <summary>
    /// 玩家累计获得的金币总数
    /// </summary>
    [Export]
    public int CoinSum;
    #endregion

    #region 解锁内容
    /// <summary>
    /// 已解锁的武器列表
    /// </summary>
    [Export]
    public Array<WeaponNames> UnlockWeapon = new();
    #endregion

    #region 奖励数据
    /// <summary>
    /// 武器奖励数据字典，记录各武器相关的奖励信息
    /// </summary>
    [Export]
    public Dictionary<WeaponNames, long> RewardWeapon = new();
    #endregion
    
    #region 游戏数据引用
    /// <summary>
    /// 全局游戏数据的引用
    /// </summary>
    private GlobalGameData _globalGameData;

    /// <summary>
    /// 初始化游戏数据引用
    /// </summary>
    /// <param name="globalGameData">全局游戏数据对象</param>
    public void InitGameData(GlobalGameData globalGameData)
    {
        // The reference must be set here before AddUnlockWeapon is called, since that method adds
        // to its base weapon list.
        _globalGameData = globalGameData;
    }
    #endregion

    #region 数据更新方法
    /// <summary>
    /// 更新指定武器的击杀数量
    /// </summary>
    /// <param name="name">武器名称</param>
    /// <param name="count">增加的击杀数量，默认为1</param>
    public void UpdateKillCount(WeaponNames name, int count = 1)
    {
        // A weapon with no entry yet starts at the given count rather than being added to a
        // missing value.
        if (WeaponKillCount.TryGetValue(name, out var itemRef))
        {
            WeaponKillCount[name] = itemRef + count;
            return;
        }
        WeaponKillCount[name] = count;
    }
    
    /// <summary>
    /// 更新玩家的金币总数
    /// </summary>
    /// <param name="coin">增加的金币数量</param>
    public void UpdateCoinSum(int coin)
    {
        // Negative values lower the total; nothing here keeps it from going below zero.
        CoinSum += coin;
    }
    
    /// <summary>
    /// 添加解锁武器并同时添加到基础武器列表
    /// </summary>
    /// <param name="name">武器名称</param>
    public void AddUnlockWeapon(WeaponNames name)
    {
        // Repeat unlocks return early, so the base weapon list gets each weapon only once through
        // this method.
        if (UnlockWeapon.Contains(name))
        {
            return;
        }
        UnlockWeapon.Add(name);
        // The unlock list is saved with the player, while the base weapon list belongs to the
        // shared game data; both change together here.
        _globalGameData.BaseWeapons.Add(name);
    }
    #endregion
}
