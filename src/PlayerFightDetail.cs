/// <summary>
/// 玩家战斗的详细.
/// </summary>
public struct PlayerFightDetail {
	
	/// <summary>
	/// battleTime is a long, as are playerID and damage; only playerName is text.
	/// </summary>
	public long battleTime;
	
	public long playerID;
	
	public string playerName;
	
	public long damage;
	
};
