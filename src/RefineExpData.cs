/// <summary>
/// 精炼经验
/// </summary>
public struct RefineExpData {
	// 等级
	public int level;
	
	// 蓝色消耗
	public int blueExp;
	
	// 紫色消耗
	public int purpleExp;
}
