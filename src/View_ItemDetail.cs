/*
 * Fills a detail popup for a consumable item from the given name, icon, description and count.
 */
using UnityEngine;

public class View_ItemDetail : BaseView {
	
	public UILabel lableName; 							//物品名称
	public UISprite spriteItemIcon; 			//物品图标
	public UILabel labelDescription; 			//物品详情
	public UILabel labelCount; 						//物品个数
	
	public void initView_ItemDetail(string pName , string pIcon, string pDes, int pCount){
		lableName.text = pName;
		spriteItemIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.consumeItem);
		spriteItemIcon.spriteName = pIcon;
		labelDescription.text = pDes;	
		
		//如果个数为0则不显示
		if(pCount <= 0){
			// A count of 0 or less hides the label's parent; the text is still set.
			labelCount.transform.parent.gameObject.SetActive(false);			
		}
		
		labelCount.text = pCount.ToString();
	}
}
