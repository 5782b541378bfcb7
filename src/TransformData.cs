/// <summary>
/// 转换数据
/// </summary>
public struct TransformData
{
	// 品质
	public int quality;
	
	// 武将的经验
	public int heroEXP;
	
	// 武将魂的经验
	public int heroSoulEXP;
};
