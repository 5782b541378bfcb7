using UnityEngine;

public class PlayerData 
{
    /// <summary>
    /// 领主ID
    /// </summary>
    public long playerID;
    /// <summary>
    /// 领主昵称
    /// </summary>
    public string playerName;
    /// <summary>
    /// 等级
    /// </summary>
    public int playerLevel;
    /// <summary>
    /// vip等级
    /// </summary>
    public int vipLevel;
    /// <summary>
    /// 经验值
    /// </summary>
    public int currentExp;
    /// <summary>
    /// 军心值
    /// </summary>
    public int morale;
    /// <summary>
    /// 金币数
    /// </summary>
    public int gold;
    /// <summary>
    /// 绑定元宝
    /// </summary>
    public int money;
    /// <summary>
    /// 当前令牌数
    /// </summary>
    public int currentOrder;
    /// <summary>
    /// 当前精力值
    /// </summary>
    public int currentEnergy;
    /// <summary>
    /// 技能点
    /// </summary>
    public int skillSpoint;
    /// <summary>
    /// boss 令牌数量
    /// </summary>
    public int bossToken;
    /// <summary>
    /// 当日剩余竞技场挑战次数
    /// </summary>
    public int challengeTime;
    /// <summary>
    /// 令牌上限
    /// </summary>
    public int maxOrder;
    /// <summary>
    /// 精力上限
    /// </summary>
    public int maxEnergy;

    /// <summary>
    /// 领主是否已经进行首次充值
    /// </summary>
    public bool hasFirstCharged;
    /// <summary>
    /// 该数据被刷新的时间（时间戳）
    /// </summary>
    public long lastRefreshTime;
}
