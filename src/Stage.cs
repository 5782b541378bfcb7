/*
 * Describes one stage: its type, its scene and boss display data, its rewards, reset cost, consume
 * amount, challenge limit and drops; Chapter groups these records in its two stage lists.
 */
using System.Collections.Generic;
/// <summary>
/// 关卡的数据
/// </summary>
public struct Stage {
	/// <summary>
	/// 关卡ID
	/// </summary>
	public int stageID;
	
	/// <summary>
	/// stage_stype is a separate int beside the StageType enum field, and nothing here ties the two
	/// together.
	/// </summary>
	public int stage_stype;

	/// <summary>
	/// 关卡类型
	/// </summary>
	public StageType stageType;

	/// <summary>
	/// 关卡名称
	/// </summary>
	public string stageName;

	/// <summary>
	/// 关卡中对应的场景名
	/// </summary>
	public string sceneName;
	
	/// <summary>
	/// boss头像
	/// </summary>
	public string bossIcon;
	
	/// <summary>
	/// bossID
	/// </summary>
	public int bossModelID;
	
	/// <summary>
	/// 关卡描述
	/// </summary>
	public string stageDescription;
	
	/// <summary>
	/// 通关得到的金钱
	/// </summary>
	public int rewardGold;

	/// <summary>
	/// 通关得到的经验
	/// </summary>
	public int rewardExp;
	
	/// <summary>
	/// 重置花费金额
	/// </summary>
	public int resetGold;
	
	/// <summary>
	/// 挑战消耗兵符
	/// </summary>
	public int consume;
	
	/// <summary>
	/// 最大挑战次数
	/// </summary>
	public int maxChallengeCount;

	/// <summary>
	/// Null until assigned, since a struct's reference-type fields start out null.
	/// </summary>
	public List<DropItem> dropItems;
};
