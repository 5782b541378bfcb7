/*
 * Configures an item icon from its ID. It shows the soul or piece marker according to the item
 * type, loads the atlas for that type and sets the sprite.
 */
using UnityEngine;

public class FlyingItem : MonoBehaviour
{
    public UISprite itemIcon;
    public UISprite spritePieceNumber;

    public GameObject soulSign;
    public GameObject pieceSign;
    public GameObject itemGO;

    public void configFlyingItem(int pItemID)
    {
        ItemData itemData = ItemPrototype.getItemDataByID(pItemID);

        itemGO.SetActive(true);
        itemIcon.gameObject.SetActive(true);

        soulSign.SetActive(itemData.type == (int)ItemType.heroSoul);
        pieceSign.SetActive(itemData.type == (int)ItemType.piece);

        //将图标改为技能图标
        if (itemData.type == (int)ItemType.piece)
        {
            // A piece uses its skill's icon name plus "_Piece", and a number sprite built from its
            // order, so order 3 gives "Piece_3". The name is written into itemData before the
            // sprite is set below.
            PieceData tPieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, itemData.prototypeID);
            itemData.itemIcon = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, tPieceData.skillID).iconName + "_Piece";
            spritePieceNumber.spriteName = "Piece_" + tPieceData.order;
        }
        itemIcon.atlas = ResourceLoader.loadAtlasByItemType((ItemType)itemData.type);
        itemIcon.spriteName = itemData.itemIcon;
    }
}
