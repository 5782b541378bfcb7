/// <summary>
/// 消耗道具
/// </summary>
public struct ConsumedItemData {
	
	public int consumedItemID;
	
	/// <summary>
	/// Typed as ConsumeItemType, so an unset value reads as treasureKey, the enum's zero member.
	/// </summary>
	public ConsumeItemType type;
	
	public int prototypeID;
	
	public string consumedItemName;
	
	public string description;
	
	public string iconName;
}
;
