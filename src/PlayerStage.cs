/// <summary>
/// 玩家关卡的数据
/// </summary>
public struct PlayerStage {
	// 关卡ID
	public int stageID;
	
	// 星级
	public int starLevel;
	
	// 当前通关次数
	public int chanllengeCount;
};
