/// <summary>
/// 鉴定奖励
/// </summary>
public struct ShootReward {
	
	/// <summary>
	/// mode shares its name and int type with ShootMode.mode, and atlasID is held as a string.
	/// </summary>
	public int mode;
	
	public int index;
	
	public string atlasID;
	
	public string icon;
};
