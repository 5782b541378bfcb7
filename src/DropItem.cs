/// <summary>
/// 掉落物品
/// </summary>
public struct DropItem {
	
	/// <summary>
	/// Pairs a quantity with an item ID; Stage holds a list of these in dropItems.
	/// </summary>
	public int count;
	
	public int itemID;
};
