/*
 * Shows the player's items in a paged table backed by the shared item list in GameData. Opening
 * the view requests fresh item data and shows a waiting indicator. The playerItemData reply then
 * reloads the table, which calls back numberOfCellInTableView, configCellAtIndex and finishLoad. A
 * cell's choose event sends a use request, and its itemUseData reply pops a reward tip. A cell's
 * check event opens a detail popup and blocks swipe paging until that popup closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_ItemList : BaseView,PageTableViewDelegate
{
	public PageTableView itemTable;
	public UILabel labelPage;
	public GameObject[] nullCells;
	private List<PlayerItem> items;
	private int currentIndex;
	/// <summary>
	/// Cleared while the detail popup is open so that swipes behind it turn no pages; the popup's
	/// close event sets it again.
	/// </summary>
	private bool turningEnable = true;

	public event EventWithInt chooseEvent;
	public event EventWithInt checkEvent;

	void OnEnable(){
		FingerGestures.OnSwipe +=  swipeToTurnPage;
        // These two events carry the replies to the requests sent in refreshItemData and
        // chooseItem, and both handlers hide the waiting indicator that those requests showed.
        GameData.singleTon().registerEvent(CommandName.itemUseData, handleUseItem);
        GameData.singleTon().registerEvent(CommandName.playerItemData, refreshList);
	}
	
	void OnDisable(){
		FingerGestures.OnSwipe -=  swipeToTurnPage;
        GameData.singleTon().unregisterEvent(CommandName.itemUseData, handleUseItem);
		GameData.singleTon().unregisterEvent(CommandName.playerItemData,refreshList);
	}

	public void initView_ItemList(){
		transform.localPosition = new Vector3(0,0,-500);
		base.initView();
		itemTable.setDelegate(this,4,1);
		GameData.singleTon().isInGame = false;
		GameData.singleTon().isFightingThrough = false;
		GameData.singleTon().isTreasureRob = false;
		GameData.singleTon().isSweeping = false;
		GameData.singleTon().isShoping = false;
		refreshItemData();
	}

    public override void closeView()
	{
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerContributionData);
		// Items flagged as new lose the flag and are re-sorted on close, so the top manager's
		// notification signs are refreshed from the cleared state.
		if (PlayerItemData.hasNew()){
			PlayerItemData.clearNewState();
			PlayerItemData.sort();
			if(GameData.singleTon().currentTopMgr != null){
				GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns();
			}
		}
        base.closeView();
	}

	private void refreshItemData(){
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerItemData);
	}

	private void refreshList(){
		PopViewManager.showWaiting(false);
		items = GameData.singleTon().playerItemData.items;
		itemTable.reloadData();
	}
	
	private void setNull(int pNullNum){
		// Shows the first pNullNum of four placeholder slots and hides the rest. For example, 3
		// enables slots 0 to 2 and leaves slot 3 off, while zero or less hides all four.
		for (int i = 0; i < 4; i++)
		{
			nullCells[i].SetActive(false);
			if (pNullNum > 0 && i < pNullNum)
			{
				nullCells[i].SetActive(true);
			}
		}		
	}

	private void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		if (!turningEnable)
		{
			return;
		}
		// Swipes starting in the top or bottom 15% of the screen are ignored. On a 1000-pixel-high
		// screen, only starts between y 150 and 850 turn pages.
		if (startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f)
		{
			return;
		}
		if (direction == FingerGestures.SwipeDirection.Left)
		{
			itemTable.nextPage();
		}else if (direction == FingerGestures.SwipeDirection.Right)
		{
			itemTable.lastPage();
		}		
	}
 
    private void enableTurn()
    {
        turningEnable = true;
    }

    private void disableTurn()
    {
        turningEnable = false;
    }

	private void chooseItem(int pIndex){
		PopViewManager.showWaiting(true);
		// Sends the item's own itemIndex rather than its table position, and the result comes back
		// through handleUseItem.
		ItemDataRequester.requestItemUseData(items[pIndex].itemIndex);
	}

	private void checkItem(int pIndex){
		PlayerItem item = PlayerItemData.getPlayerItemByIndex (GameData.singleTon().playerItemData,items[pIndex].itemIndex);

		disableTurn ();
		View_ItemDetail view_ItemDetail = PopViewManager.openView_ItemDetail(item.itemName,item.iconName, item.description,item.count);
		view_ItemDetail.transform.localPosition = new Vector3(0,0,this.transform.localPosition.z-100);
		view_ItemDetail.closeEvent +=  enableTurn;
	}
	private void handleUseItem(){
		PopViewManager.showWaiting(false);
		ItemUseData itemUseData = GameData.singleTon().itemUseData;
		// Picks the reward tip from the consumed item type, and types not listed here show
		// nothing. A contribution card also re-requests contribution data so that value is
		// refreshed.
		switch ((ConsumeItemType)itemUseData.type)
		{
		case ConsumeItemType.orderCard:
			PopViewManager.showTipGetFortune(FortuneType.order, itemUseData.addValue);
			break;
		case ConsumeItemType.energyCard:
			PopViewManager.showTipGetFortune(FortuneType.energy, itemUseData.addValue);
			break;
		case ConsumeItemType.challengeCard:
			PopViewManager.showTipGetFortune(FortuneType.challengeTime, itemUseData.addValue);
			break;
		case ConsumeItemType.contributionCard:
			PopViewManager.showTipGetFortune(FortuneType.contribution, itemUseData.addValue);
			PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerContributionData);
			break;
		}
	}
	
	public int numberOfCellInTableView(PageTableView pPageTable){
		return items.Count;
	}
	
	public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex){
        View_ItemCell cell = ((GameObject)GameObject.Instantiate(Resources.Load("View_UI/View_Items/View_ItemList/View_ItemCell"))).GetComponent<View_ItemCell>();
		cell.configView_ItemCell(items[pIndex].itemIndex);
		cell.chooseEvent += chooseItem;
		cell.checkEvent += checkItem; 
		cell.enableStateNew(items[pIndex].isNew);
		return cell;
	}
	
	public void finishLoad(PageTableView pPageTable, int pNullCount){
		if (itemTable.totalPage > 0)
		{
			// The label reads current/total, for example 2/5, and an empty table shows 0/0.
			labelPage.text = itemTable.currentPageIndex + "/" + itemTable.totalPage;	
		}else{
			labelPage.text = "0/0";
		}
	}
}
