/// <summary>
/// 玩家所拥有的物品.
/// </summary>
public struct PlayerItem {
	/// <summary>
	/// itemIndex is a 64-bit long distinct from the int itemID; the name, description, type,
	/// prototypeID and icon repeat fields found in ItemData.
	/// </summary>
	public long itemIndex;
	
	public int itemID;
	
	public int order;
	
	public int count;
	
	public string itemName;
	
	public string description;
	
	public int type;
	
	public int prototypeID;
	
	public string iconName;
	
	/// <summary>
	/// 是否新的
	/// </summary>
	public bool isNew;

};
