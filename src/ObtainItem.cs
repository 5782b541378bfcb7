   /// <summary>
   /// 获得物品项
   /// </summary>
public struct ObtainItem{
	
	public int itemID;
	
	/// <summary>
	/// Carries an item level as well as an ID and a count, unlike DropItem and RewardItem.
	/// </summary>
	public int itemLevel;
	
	public int count;
}
