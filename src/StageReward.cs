/// <summary>
/// 过章奖励
/// </summary>
public struct StageReward {
	/// <summary>
	/// id
	/// </summary>
	public long rewardID;
	
	/// <summary>
	/// 章节ID
	/// </summary>
	public int chapterID;
	
	/// <summary>
	/// 是否领取奖励
	/// </summary>
	public bool hasTaken;
	
	/// <summary>
	/// 全明星
	/// </summary>
	public bool isAllStar;
};
