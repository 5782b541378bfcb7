/*
 * Table cell for one obtained item. configTipMultiItemCell sets the icon, type caption,
 * quality-coloured name, count, level and piece number. It also toggles the level, soul, piece,
 * detail and function markers. The check and choose handlers raise events carrying the cell's
 * table index mIndex.
 */
using UnityEngine;

public class TipMultiItemCell : OWTableViewCell
{
    public event EventWithInt checkEvent;
    public event EventWithInt chooseEvent;

    public UISprite spriteItemIcon;
    public UILabel labelType;
    public UILabel labelItemName;
    public UILabel labelItemCount;
    public UILabel labelItemLevel;
    public UILabel labelFunction;
    public UISprite spritePieceNumber;
    public GameObject levelSign;
    public GameObject soulSign;
    public GameObject pieceSign;
    public GameObject checkSign;
    public GameObject functionButton;
	public Transform informationTrans;

    public void configTipMultiItemCell(ItemType pType, string pTypeStr, string pIconName, string pName, int pCount, int pQuality,
                                       int pLevel, bool pHasDetail = true, bool pHasLevel = false, bool pHasFunc = false, string pFuncStr = "",
                                       bool pIsSoul = false, bool pIsPiece = false, int pPieceNumber = 1)
    {
        spriteItemIcon.atlas = ResourceLoader.loadAtlasByItemType(pType);
        spriteItemIcon.spriteName = pIconName;

        // With no type caption, the caption's parent object is hidden and the information block is
        // moved to local zero.
        if (pTypeStr.Length == 0)
        {
            labelType.transform.parent.gameObject.SetActive(false);
			informationTrans.localPosition = Vector3.zero;
        }
        labelType.text = pTypeStr;

        labelItemName.text = pName;
        labelItemName.color = NounMapper.getColorByQuality(pQuality);
        labelItemCount.text = "X " + NounMapper.getShortNumber(pCount);
        labelItemLevel.text = pLevel.ToString();
        // The piece sprite name is built from the number, so pPieceNumber 2 selects "Piece_2". The
        // default of 1 applies to non-pieces, whose piece sign is hidden anyway.
        spritePieceNumber.spriteName = "Piece_" + pPieceNumber;

        levelSign.SetActive(pHasLevel);
        soulSign.SetActive(pIsSoul);
        pieceSign.SetActive(pIsPiece);
        checkSign.SetActive(pHasDetail);
        functionButton.SetActive(pHasFunc);

        labelFunction.text = pFuncStr;

    }

    private void check()
    {
        if (checkEvent != null)
        {
            checkEvent(mIndex);
        }
    }

    private void choose()
    {
        if (chooseEvent != null)
        {
            chooseEvent(mIndex);
        }
    }
}
