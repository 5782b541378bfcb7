/*
 * Popup describing a shop item with a name, text and icon, which plays a sound after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class TipShopItemView : BaseView
{
    public UILabel nameLabel;
    public UILabel informationLabel;
    public UISprite itemIcon;

    public void initTipShopItemView(string pName, string pInformation, ItemType pItemType, string pIconName)
    {
        transform.localPosition = new Vector3(0, 0, -3000);

        nameLabel.text = pName;
        informationLabel.text = pInformation;
        itemIcon.atlas = ResourceLoader.loadAtlasByItemType(pItemType);
        itemIcon.spriteName = pIconName;

        StartCoroutine(delayPlayMusic());
    }
    private System.Collections.IEnumerator delayPlayMusic()
    {
        yield return new WaitForSeconds(0.1f);

        GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
    }
	
	/// <summary>
	/// Closes the shop view through PopViewManager and opens the item list via the top manager
	/// before closing this tip. PopViewManager.shopView must be set when this runs.
	/// </summary>
	private void switchToPackage()
	{
		PopViewManager.shopView.closeView();
		
		GameData.singleTon().currentTopMgr.funcMgr.openView_ItemList();
		
		closeView();
	}
}
