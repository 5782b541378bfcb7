/*
 * Shows one announcement row: its title, a hot or new marker picked from the item's status, and a
 * red or plain background for selection. choose passes the row's index to any subscriber and does
 * nothing when there is none.
 */
using UnityEngine;

public class View_AnnounceCell : OWTableViewCell
{
	#region 成员

	public UILabel labelTitle;
	public UISprite spriteBack;
	public GameObject hotSign;
	public GameObject newSign;

	public event EventWithInt chooseEvent;

	#endregion

	#region 初始化

	public void configView_AnnounceCell(BoardItem pBoardItem){
		labelTitle.text = pBoardItem.title;
		hotSign.SetActive(pBoardItem.status == AnnounceStatus.Hot);
		newSign.SetActive(pBoardItem.status == AnnounceStatus.New);
	}

	public void setChoosed(bool pChoosed){
		spriteBack.spriteName = pChoosed ? "backgruond_diaoluobeiban_red" : "backgruond_diaoluobeiban";
	}

	#endregion

	#region 事件处理

	void choose(){
		if(chooseEvent != null){
			chooseEvent(mIndex);
		}
	}

	#endregion
}
