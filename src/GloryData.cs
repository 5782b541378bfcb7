/// <summary>
/// 荣耀数据
/// </summary>
public struct GloryData
{
	
	//	物品ID
	public int gloryID;
	
	//属性表现类型
	public int showType;
	
	//属性分类ID
	public int categoryID;
	
	//属性等级
	public int level;
	
	// 荣耀的名称
	public string name;
	
	// 荣耀的描述
	public string description;
	
	// 荣耀图标
	public string iconName;

	// 持续类型
	public int persistType;

	// 荣耀的类型
	public int additionType;
	
	//	需要士气
	public int morale;
}
