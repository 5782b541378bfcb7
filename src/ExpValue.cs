/// <summary>
/// 等级对应的经验值
/// </summary>
public struct ExpValue {
	
	/// <summary>
	/// One pair of level and experience; ExpData keeps a list of these for each expID.
	/// </summary>
	public int level;
	
	public int exp;
};
