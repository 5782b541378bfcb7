/// <summary>
/// 竞技场玩家
/// </summary>
public struct ArenaPlayer  {
	
	/// <summary>
	/// Struct, so assigning or passing an ArenaPlayer copies every field; the player ID is a 64-bit
	/// long.
	/// </summary>
	public long playerID;
	
	public string playerName;
	
	public int rank;
	
	public int level;
	
	public int vipLevel;
	
	public string iconName;
	
    public int continuousWin;

    public int continuousLose;



};
