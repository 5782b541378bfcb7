/*
 * Shows one reward entry in a reward detail list: item icon, optional type label, name coloured by
 * quality, count, piece number, soul and piece marks, and detail and function buttons. check and
 * choose raise checkEvent or chooseEvent with the cell's index.
 */
using UnityEngine;

public class View_StageRewardDetailCell : OWTableViewCell
{
	public UISprite spriteItemIcon;
	public UILabel labelType;
	public UILabel labelItemName;
	public UILabel labelItemCount;
	public UILabel labelFunction;
	public UISprite spritePieceNumber;
	
	public GameObject soulSign;
	public GameObject pieceSign;
	
	public GameObject checkSign;
	public GameObject functionButton;
	
	public Transform informationTrans;
	/// <summary>
	/// Starting position of informationTrans, captured on the first configure so it can be restored
	/// after an entry without a type label has moved it to zero.
	/// </summary>
	private Vector3 mInformationPos;
	private bool mInformationPosSaved = false;

	public event EventWithInt checkEvent;
	public event EventWithInt chooseEvent;

	public void configView_StageRewardDetailCell(ItemType pType, string pTypeStr, string pIconName, string pName, int pCount, int pQuality, bool pHasDetail = true, bool pHasFunc = false, bool pIsSoul = false, bool pIsPiece = false, int pPieceNumber = 1)
	{
		this.spriteItemIcon.atlas = ResourceLoader.loadAtlasByItemType(pType);
		this.spriteItemIcon.spriteName = pIconName;

		if(!this.mInformationPosSaved)
		{
			this.mInformationPos = this.informationTrans.localPosition;
			this.mInformationPosSaved = true;
		}
		// An empty type string hides the type label and moves the information block to the origin;
		// a non-empty one restores the saved position.
		if(pTypeStr.Length == 0)
		{
			this.labelType.transform.parent.gameObject.SetActive(false);
			this.informationTrans.localPosition = Vector3.zero;
		}
		else
		{
			this.labelType.transform.parent.gameObject.SetActive(true);
			this.informationTrans.localPosition = this.mInformationPos;
		}
		this.labelType.text = pTypeStr;
		this.labelItemName.text = pName;
		this.labelItemName.color = NounMapper.getColorByQuality(pQuality);
		this.labelItemCount.text = "X " + NounMapper.getShortNumber(pCount);
		this.spritePieceNumber.spriteName = "Piece_" + pPieceNumber;

		this.soulSign.SetActive(pIsSoul);
		this.pieceSign.SetActive(pIsPiece);

		this.checkSign.SetActive(pHasDetail);
		this.functionButton.SetActive(pHasFunc);
	}
	
	/// <summary>
	/// Each event is raised only when a listener is attached, passing this cell's mIndex.
	/// </summary>
	void check()
	{
		if (this.checkEvent != null)
		{
			this.checkEvent(this.mIndex);
		}
	}
	
	void choose()
	{
		if (this.chooseEvent != null)
		{
			this.chooseEvent(this.mIndex);
		}
	}
}
