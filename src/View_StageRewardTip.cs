/*
 * Star reward tip that previews up to two item icons from a reward message, resizing its back and
 * mask and shifting the cup for one or several items. setActive swaps the open and closed parts
 * and the mask; setTaken acts only when active, stopping the position tween and resetting it once
 * taken. check reports the tip's index to checkEvent listeners.
 */
using UnityEngine;

public class View_StageRewardTip : MonoBehaviour
{
		/// <summary>
		/// Set by the owner and sent back through checkEvent.
		/// </summary>
		[HideInInspector]
		public int index;
	
		public UISprite[] spriteItemIcons;//每颗星星对应的物品奖励
	
		public TweenPosition activeTween;
	
		public Transform backTrans;

		public Transform maskTrans;

		public Transform cupTrans;
	
		public GameObject openPart;//开启状态
	
		public GameObject closePart;//关闭状态

		public GameObject maskSgin;//遮罩

		public event EventWithInt checkEvent;

		private bool isActive;

		public void initView_StageRewardTip(ObtainItemMessage pItemMessage)
		{
				// With exactly one item only the second icon slot is used and the first is hidden;
				// a count of zero changes nothing.
				if(pItemMessage.obtainItems.Count==1)//就一个物品的情况
				{
						backTrans.localScale=new Vector3(105,75,1);
						maskTrans.localScale=new Vector3(97,46,1);
						cupTrans.localPosition=Vector3.zero;
					
						spriteItemIcons[0].gameObject.SetActive(false);
					
						ItemData _item = ItemPrototype.getItemDataByID(pItemMessage.obtainItems[0].itemID);
					
						spriteItemIcons[1].atlas=ResourceLoader.loadAtlasByItemType((ItemType)_item.type);
					
						spriteItemIcons[1].spriteName=_item.itemIcon;
					
				}
				else if(pItemMessage.obtainItems.Count>1)//多于1个
				{
						// With two or more items only the first two are shown; later items get no
						// icon.
						backTrans.localScale=new Vector3(150,75,1);
						maskTrans.localScale=new Vector3(143,46,1);
						cupTrans.localPosition=new Vector3(-45,0,0);
					
						ItemData _item = ItemPrototype.getItemDataByID(pItemMessage.obtainItems[0].itemID);
					
						spriteItemIcons[0].atlas=ResourceLoader.loadAtlasByItemType((ItemType)_item.type);
					
						spriteItemIcons[0].spriteName=_item.itemIcon;

						_item = ItemPrototype.getItemDataByID(pItemMessage.obtainItems[1].itemID);
					
						spriteItemIcons[1].atlas=ResourceLoader.loadAtlasByItemType((ItemType)_item.type);
					
						spriteItemIcons[1].spriteName=_item.itemIcon;
				}
					
		}
	
		public void setActive(bool pActive)
		{
				this.isActive=pActive;
			
				maskSgin.SetActive(!isActive);
			
				openPart.SetActive(isActive);

				closePart.SetActive(!isActive);
		}

		/// <summary>
		/// Ignored while inactive, so the tween state is only changed for an open tip.
		/// </summary>
		public void setTaken(bool pTaken)
		{
				if(isActive)
				{
						activeTween.enabled=!pTaken;
					
						if(pTaken)
						{
								activeTween.transform.localPosition=Vector3.zero;
						}
					
				}
					
		}
	
		private void check()
		{
				if(checkEvent!=null)checkEvent(index);
			
		}
}
