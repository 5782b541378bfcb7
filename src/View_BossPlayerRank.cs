/*
 * Paged viewer of recent boss rankings. initView requests the list of recent ranking IDs, and
 * recordBack hands it to the page table, which builds one block per ID. Only the block on the
 * current page loads its data. Pages turn by swipe or by the last and next buttons, and each block
 * reports its ranking name back to set the title.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_BossPlayerRank : BaseView, PageTableViewDelegate
{
	#region 成员

	public UILabel labelRankName;
	public UILabel labelPage;
	public PageTableView rankTable;
	public GameObject lastButton;
	public GameObject nextButton;

	List<long> rankIDs;
	bool turningEnable = true;

	#endregion

	#region 初始化

	void OnEnable(){
		FingerGestures.OnSwipe += swipeToTurnPage;
		GameData.singleTon().registerEvent(CommandName.bossRecentRankRecordData, recordBack);
	}

	void OnDisable(){
		FingerGestures.OnSwipe -= swipeToTurnPage;
		GameData.singleTon().unregisterEvent(CommandName.bossRecentRankRecordData, recordBack);
	}

	public override void initView (){
		base.initView ();
		transform.localPosition = new Vector3(0f, 0f, -500f);
		requestRankRecord();
	}

	void requestRankRecord(){
		PopViewManager.showWaiting(true);
		BossDataRequester.requestBossRecentRankRecordData();
	}

	void recordBack(){
		PopViewManager.showWaiting(false);
		rankIDs = GameData.singleTon().bossRecentRankRecordData.recentRankIDs;
		rankTable.setDelegate(this, 1, int.MaxValue);
		rankTable.reloadData();
	}

	#endregion

	#region 事件处理

	void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		if(!turningEnable){
			return;
		}
		
		// Swipes that start in the top or bottom 15% of the screen are ignored. With a height of
		// 800, only starts between 120 and 680 turn a page.
		if(startPos.y > Screen.height * 0.85f || 
				startPos.y < Screen.height * 0.15f){
			return;
		}
		// Swiping left goes forward. After a turn the opposite button is shown again, and
		// finishLoad hides the button at either end.
		if(direction == FingerGestures.SwipeDirection.Left){
			rankTable.nextPage();
			lastButton.SetActive(true);
		}else if(direction == FingerGestures.SwipeDirection.Right){
			rankTable.lastPage();
			nextButton.SetActive(true);
		}	
	}

	void enableTurn(){
		turningEnable = true;
	}

	void disableTurn(){
		turningEnable = false;
	}

	void lastPage(){
		rankTable.lastPage();
		nextButton.SetActive(true);
	}

	void nextPage(){
		rankTable.nextPage();
		lastButton.SetActive(true);
	}

	void changeTitle(string pTitle){
		Debugger.print("new Title ::" + pTitle);
		labelRankName.text = pTitle;
	}

	#endregion

	#region PageTableViewDelegate

	public int numberOfCellInTableView (PageTableView pPageTable){
		return rankIDs.Count;
	}

	public PageTableViewCell configCellAtIndex (PageTableView pPageTable, int pIndex){
		View_BossPlayerBlock bossPlayerBlock = ((GameObject)Instantiate(Resources.Load("View_UI/View_Battles/View_Boss/View_BossPlayerRank/View_BossPlayerBlock"))).GetComponent<View_BossPlayerBlock>();
		bossPlayerBlock.configView_BossPlayerBlock(rankIDs[pIndex]);
		bossPlayerBlock.changeTitleEvent += changeTitle;
		// Pages count from 1 and cells from 0, so cell pIndex is on page pIndex + 1. Other blocks
		// are created without their data.
		if((pIndex + 1) == rankTable.currentPageIndex){
			Debugger.print("current index :: " + pIndex);
			bossPlayerBlock.configData();
		}
		return bossPlayerBlock;
	}

	public void finishLoad (PageTableView pPageTable, int pNullCount){
		// With zero pages the label shows 0/0 instead of the current index.
		if(rankTable.totalPage > 0){
			labelPage.text = rankTable.currentPageIndex + "/" + rankTable.totalPage;
		}else{
			labelPage.text = "0/0";
		}

		if(rankTable.currentPageIndex == rankTable.totalPage){
			nextButton.SetActive(false);
		}
		if(rankTable.currentPageIndex == 1){
			lastButton.SetActive(false);
		}
	}

	#endregion
}
