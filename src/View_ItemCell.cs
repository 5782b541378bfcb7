/*
 * Table cell that shows one player item, looked up by its index, with name, icon and count, and
 * hides the choose button for the item types listed in configView_ItemCell. The choose and check
 * methods raise chooseEvent or checkEvent with the cell's inherited mIndex, only when a handler is
 * attached.
 */
using UnityEngine;

public class View_ItemCell : PageTableViewCell {
	
	public UILabel labelName;								// 装备名称
	public UISprite spriteItemIcon;				// 装备头像
	public UILabel labelCount;						// 装备数量
	public GameObject newState;           // 标识是否是新物品
	public GameObject chooseButton;	    // 选择的按钮
	
	public event EventWithInt chooseEvent;
	public event EventWithInt checkEvent;
	
	public void configView_ItemCell(long pItemIndex) {
			PlayerItem playerItem = PlayerItemData.getPlayerItemByIndex(GameData.singleTon().playerItemData, pItemIndex);
			
			labelName.text = playerItem.itemName;
			// The name always uses the quality-0 color, with an outline of that color scaled by
			// 0.8.
			labelName.color = NounMapper.getColorByQuality(0);
			labelName.effectColor =UsefulMath.getColorByFactor(labelName.color,0.8f);
			
			Debugger.print("item :: " + playerItem.itemName+ "  item icon :: " + playerItem.iconName );
			spriteItemIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.consumeItem);
			spriteItemIcon.spriteName = playerItem.iconName;
			labelCount.text = playerItem.count.ToString();
			
			//不可使用的物品没有使用按钮
			ConsumeItemType itemType = (ConsumeItemType)playerItem.type;
			// Every listed type hides the button and every other type shows it, so a reused cell
			// is reset either way.
			if( itemType == ConsumeItemType.impartCard
				||itemType == ConsumeItemType.heroWine 
				||itemType == ConsumeItemType.loudSpeaker
				||itemType == ConsumeItemType.refineMaterial
				||itemType == ConsumeItemType.renameCard
				||itemType == ConsumeItemType.wishCard 
				||itemType == ConsumeItemType.soldierRune 
				||itemType == ConsumeItemType.heroRune 
				||itemType == ConsumeItemType.masterRune
				||itemType == ConsumeItemType.reincarnateCard){
				
				chooseButton.SetActive(false);		
				
			}else{
				chooseButton.SetActive(true);
			}
			
			
	}
	
	public void enableStateNew (bool pEnabled)
	{
		newState.SetActive(pEnabled);
	}
	
	
	private void choose ()
	{
		if (chooseEvent != null) {
			chooseEvent(mIndex);
		}
	}
	
	private void check ()
	{
		if (checkEvent != null) {
			checkEvent(mIndex);
		}
	}
}
