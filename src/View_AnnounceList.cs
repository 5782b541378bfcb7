/*
 * Lists announcements from the shared board data in a table and shows the selected one's title and
 * body. Each row's choose event calls choose, which moves the highlight and fills the content. The
 * first row is highlighted once the table finishes loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_AnnounceList : BaseView, OWTableViewDelegate
{
	#region 成员

	public UILabel labelTitle;
	public UILabel labelContent;
	public UIDraggablePanel contentPanel;
	public OWTableView boardTable;
	public GameObject arrowUp;
	public GameObject arrowDown;

	List<BoardItem> boardItems;
	int currentIndex;

	#endregion

	#region 初始化

	public override void initView (){
		base.initView ();
		transform.localPosition = new Vector3(0f, 0f, -1500f);
		if(GameData.singleTon().announceBoardData != null){
			boardItems = GameData.singleTon().announceBoardData.boardItems;
			currentIndex = 0;

			// Subscribed before reloadData so the highlight is applied only after the cells exist,
			// since choose indexes into getCells.
			boardTable.onDataLoadFinish += chooseCurrent;
			// Arrows matter only past four rows. With four or fewer, the arrows are left as they
			// are and scroll changes are not tracked.
			if(boardItems.Count > 4){
				arrowDown.SetActive(true);
				boardTable.onScrollValue += showArrowByScroll;
			}
			boardTable.setDelegate(this);
			boardTable.reloadData();
		}
	}

	#endregion

	#region 事件处理

	void showArrowByScroll(float pScrollValue){
		// Scroll value runs from 0 to 1: at 0 only the down arrow shows, at 1 only the up arrow,
		// and at 0.5 both show.
		arrowUp.SetActive(pScrollValue > 0.001f);
		arrowDown.SetActive(pScrollValue < 0.999f);
	}

	void chooseCurrent(){
		choose(currentIndex);
	}

	void choose(int pIndex){
		if(currentIndex != -1){
			((View_AnnounceCell)boardTable.getCells()[currentIndex]).setChoosed(false);
		}
		currentIndex = pIndex;
		((View_AnnounceCell)boardTable.getCells()[currentIndex]).setChoosed(true);
		// Resets the content panel so the new text is shown from its start position.
		contentPanel.ResetPosition();
		labelTitle.text = boardItems[currentIndex].title;
		labelContent.text = boardItems[currentIndex].content;
	}

	#endregion

	#region OWTableViewDelegate

	public int numberOfCellInTableView (UITable table){
		return boardItems.Count;
	}

	public OWTableViewCell configCellAtIndex (UITable table, int index){
		View_AnnounceCell announceCell = NGUITools.AddChild(
			table.gameObject, 
			(GameObject)Resources.Load("View_UI/View_Announce/View_AnnounceCell")
		).GetComponent<View_AnnounceCell>();
		announceCell.configView_AnnounceCell(boardItems[index]);
		announceCell.chooseEvent += choose;
		return announceCell;
	}

	#endregion
}
