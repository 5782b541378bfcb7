/// <summary>
/// 排行玩家的装备。
/// </summary>
public struct TopPlayerEquipment {
	/// <summary>
	/// Holds a subset of the PlayerEquipment fields, with no index, hero link or refine value.
	/// </summary>
	public int equipmentID;
	
	public int equipmentLevel;
	
	public int refineLevel;
	
	public int consumeMoney;
};
