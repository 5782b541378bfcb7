/// <summary>
/// 奋斗排名玩家。
/// </summary>
public struct FightThroughRankPlayer {
	
	/// <summary>
	/// rank is a 32-bit int, while playerID is a 64-bit long like the ID in ArenaPlayer.
	/// </summary>
	public int rank;
	
	public long playerID;
	
	public string nickName;
	
	public int prestigeLevel;

	public int daysInRank;
	
	public int maxWave;

	public int maxFood;
};
