using System.Collections.Generic;

public class PlayerItemData
{
	public List<PlayerItem> items;
	public PlayerItemData ()
	{
	}

	/// <summary>
	/// 根据物品的索引获取物品列表里的物品
	/// 没有找到则返回default（PlayerItem）
	/// </summary>
	/// <returns>The player item by I.</returns>
	/// <param name="tPlayerItemData">T player item data.</param>
	/// <param name="pItemIndex">P item I.</param>
	public static PlayerItem getPlayerItemByIndex(PlayerItemData tPlayerItemData, long pItemIndex)
	{
		foreach (PlayerItem t in tPlayerItemData.items) {
			if (t.itemIndex == pItemIndex) {
				return t;
			}
		}
		return default(PlayerItem);
	}

	/// <summary>
	/// 根据物品的ID获取玩家物品数据
	/// </summary>
	/// <returns>The player item by I.</returns>
	/// <param name="pItemID">物品的id</param>
	public static PlayerItem getPlayerItemByID(int pItemID)
	{
		foreach (PlayerItem t in GameData.singleTon().playerItemData.items) {
			if (t.itemID == pItemID) {
				return t;
			}
		}
		return default(PlayerItem);
	}

	/// <summary>
	/// 根据类型和ID获取玩家物品数据
	/// </summary>
	/// <returns>The player item by type and I.</returns>
	/// <param name="pPlayerItemData">P player item data.</param>
	/// <param name="pCItemType">P C item type.</param>
	/// <param name="pPrototypeID">P prototype I.</param>
	public static PlayerItem getPlayerItemByTypeAndID(PlayerItemData pPlayerItemData, ConsumeItemType pCItemType, int pPrototypeID = 0)
	{
		foreach (PlayerItem t in pPlayerItemData.items) {
			if (t.type == (int)pCItemType && t.prototypeID == pPrototypeID) {
				return t;
			}
		}
		return default(PlayerItem);
	}

	/// <summary>
	/// 更新玩家物品列表
	/// </summary>
	/// <param name="pPlayerItemData">P player item data.</param>
	/// <param name="pPlayerItem">P player item.</param>
	public static void updatePlayerItem(ref PlayerItemData pPlayerItemData, PlayerItem pPlayerItem)
	{
		bool isChanged = false;
		for (int i = 0, j = pPlayerItemData.items.Count; i < j; i++) {
			if (pPlayerItemData.items [i].itemIndex == pPlayerItem.itemIndex) {
				pPlayerItemData.items [i] = pPlayerItem;
				isChanged = true;
			}
		}
		if (!isChanged) {
			pPlayerItem.isNew = true;
			pPlayerItemData.items.Add (pPlayerItem);
		}
		PlayerItemData.sort ();
	}

	/// <summary>
	/// 根据索引删除玩家物品列表中指定物品
	/// </summary>
	/// <param name="pPlayerItemData">P player item data.</param>
	/// <param name="pPlayerItemIndex">P player item index.</param>
	public static void deletePlayerItemOfIndex(ref PlayerItemData pPlayerItemData, long pPlayerItemIndex)
	{
		foreach (PlayerItem t in pPlayerItemData.items) {
			if (t.itemIndex == pPlayerItemIndex) {
				pPlayerItemData.items.Remove (t);
				break;
			}
		}
	}

	/// <summary>
	/// 判断是否有新物品
	/// </summary>
	/// <returns><c>true</c>, if new was wased, <c>false</c> otherwise.</returns>
	public static bool hasNew()
	{
		foreach (PlayerItem t in GameData.singleTon().playerItemData.items) {
			if (t.isNew) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 重置新物品状态
	/// </summary>
	public static void clearNewState()
	{
		for (int i = 0; i < GameData.singleTon().playerItemData.items.Count; i++) {
			PlayerItem t = GameData.singleTon ().playerItemData.items [i];
			t.isNew = false;
			GameData.singleTon ().playerItemData.items [i] = t;
		}
	}

	/// <summary>
	/// 重排玩家物品
	/// 先排序，如果order相同，那么就选拥有少的排在前面
	/// 最后如果有新物品，就把新物品重新排到前面
	/// </summary>
	public static void sort()
	{
		List<PlayerItem> tList = GameData.singleTon().playerItemData.items;
		for (int i = 0; i < tList.Count; i++) {
			for (int j = 0; j < tList.Count - i - 1; j++) {
				if (tList [j].order > tList [j + 1].order) {
					PlayerItem tItem = tList [j];
					tList [j] = tList [j + 1];
					tList [j + 1] = tItem;
				} else if (tList [j].order == tList [j + 1].order) {
					if (tList [j].count < tList [j + 1].count) {
						PlayerItem tItem = tList [j];
						tList [j] = tList [j + 1];
						tList [j + 1] = tItem;
					}
				}
			}
		}
		if (PlayerItemData.hasNew()) {
			List<PlayerItem> tTempList = new List<PlayerItem> ();
			int tIndex = 0;
			foreach (PlayerItem t in tList) {
				if (t.isNew) {
					tTempList.Insert (tIndex, t);
					tIndex++;
				} else {
					tTempList.Add (t);
				}
			}
			tList = tTempList;
		}
		GameData.singleTon ().playerItemData.items = tList;
	}
}
