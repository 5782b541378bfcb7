/// <summary>
/// 声望数据
/// </summary>
public struct PrestigeData
{
	
	// 声望级别
	public int level;
	
	// 声望值
	public int prestige;
};
