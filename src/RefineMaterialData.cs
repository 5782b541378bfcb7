/// <summary>
/// 精炼材料
/// </summary>
public struct RefineMaterialData {
	// 材料ID
	public int materialID;
	
	// 等级
	public int level;

	// 类型
	public int type;
	
	// 名称
	public string name;
	
	// 描述
	public string description;
	
	// 精炼值
	public int refineValue;
};
