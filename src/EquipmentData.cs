/// <summary>
/// 装备数据
/// </summary>
public struct EquipmentData {
	
	//	装备ID
	public int equipmentID;
	
	// 装备名称
	public string equipmentName;
	
	// 装备的描述
	public string equipmentDescription;
	
	// 装备图标
	public string iconName;

	// 质量
	public int quality;

	// 装备类型
	public int equipmentType;
	
	//	消耗铜钱
	public int costMoney;
	
	//	基本ATK
	public int initialValue;
	
	//	强化增加ATK
	public float additionValue;
	
	//	精炼增加ATK
	public int refineAddition;
};
