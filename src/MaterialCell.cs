/*
 * Shows one refine material from the bag as an icon and a count. Each click lowers the shown count
 * by one and raises clickEvent with the bag item index. configMaterialCell must run first so that
 * itemIndex and count are set.
 */
using UnityEngine;

// 专精 - 添加材料的一列，3个或4个或5个
public class MaterialCell : MonoBehaviour
{
	public event EventWithLong clickEvent;

	public UISprite materialIcon;	// 背包内的材料图标
	public UILabel countLabel;	// 总共有多少个

	long itemIndex;	// 背包的编号
	int count;	// 背包当前材料的个数
	
	public void configMaterialCell(long pItemIndex, int pMaterialID)
	{
		itemIndex = pItemIndex;

		PlayerItem playerItem = PlayerItemData.getPlayerItemByIndex(GameData.singleTon().playerItemData, pItemIndex);
		ConsumedItemData consumedItem = ConsumedItemPrototype.getConsumedItemPrototypeByType(ConsumeItemType.refineMaterial, pMaterialID);

		count = playerItem.count;
		countLabel.text = count.ToString();
		materialIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.consumeItem);
		materialIcon.spriteName = consumedItem.iconName;
	}

	void click()
	{
		// At zero a click does nothing, so clickEvent never fires for a material with none left.
		if (count == 0)
		{
			return;
		}

		count--;
		if (count < 0)
		{
			count = 0;
		}
		countLabel.text = count.ToString();

		if (clickEvent != null)
		{
			clickEvent(itemIndex);
		}
	}
}
