/// <summary>
/// 道具数据
/// </summary>
public struct ItemData {
	
	//	id
	public int itemID;
	
	/// <summary>
	/// type is a raw int, and the named ItemType values can be cast to compare against it.
	/// </summary>
	public int type;
	
	public int prototypeID;
	
	//	名称
	public string itemName;
	
	//	描述
	public string itemDescription;
	
	//	图标
	public string itemIcon;
};
