/*
 * Fills one reward slot: looks up the item by ID, takes its atlas from the item type and its icon
 * name, and shows the count as "+ n".
 */
using UnityEngine;

public class RewardCell : MonoBehaviour
{
	public UISprite spriteItemIcon;
	public UILabel count;
	
	public void configRewardCell(RewardItem pRewardItem)
	{
		ItemData item = ItemPrototype.getItemDataByID(pRewardItem.itemID);
		spriteItemIcon.atlas = ResourceLoader.loadAtlasByItemType((ItemType)item.type);
		spriteItemIcon.spriteName = item.itemIcon;
		
		Debugger.print("icon __ " + item.itemIcon);
		count.text = "+ " + pRewardItem.count.ToString();
	}
}
