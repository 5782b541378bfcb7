/// <summary>
/// 玩家的财富类型
/// </summary>
public enum FortuneType 
{
	/// <summary>
	/// 金钱
	/// </summary>
	money			= 	0	,
	
	/// <summary>
	/// 钻石
	/// </summary>
	gold			= 	1	,
	
	/// <summary>
	/// 兵符
	/// </summary>
	order			= 	2	,
	
	/// <summary>
	/// 体力
	/// </summary>
	energy			= 	3	,
	
	/// <summary>
	/// 贡献度
	/// </summary>
	contribution	= 	4	,
	
	/// <summary>
	/// 武将魂
	/// </summary>
	sp				= 	5,
	
	/// <summary>
	/// 挑战时间
	/// </summary>
	challengeTime	= 	6,
	
};
