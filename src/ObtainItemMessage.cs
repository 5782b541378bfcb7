/*
 * Holds the items a server message grants and turns them into either a popup or a colored line of
 * text. MessageDataParser.parseObtainItemMessage fills obtainItems. showObtainItem then picks
 * between a shop tip and the multi-item view, while convertItemsToMessage resolves each item's
 * quality through the prototype tables and formats it with NounMapper. Both methods read shared
 * state from GameData.singleTon(), and showObtainItem also writes its equipSlot when a single
 * equipment or skill item is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObtainItemMessage
{
    /// <summary>
    /// Non-null whenever the message comes from parseObtainItemMessage, which creates the list even
    /// when no items are found.
    /// </summary>
    public List<ObtainItem> obtainItems;


    /// <summary>
    /// Exactly one item takes the first branch. Any other count, including zero, goes straight to
    /// the multi-item view.
    /// </summary>
    public static void showObtainItem(ObtainItemMessage pObtainItemMessage, EventWithNoArgs pSureCallBack = null)
    {
        if(pObtainItemMessage.obtainItems.Count == 1)
        {
            ObtainItem tmpItem = pObtainItemMessage.obtainItems[0];
            ItemData tmpItemData = ItemPrototype.getItemDataByID(tmpItem.itemID);
            string tmpItemName = tmpItemData.itemName;
            int tmpQuality = 0;

            bool tmpIsSoul = false;

            switch ((ItemType)tmpItemData.type)
            {
				case ItemType.hero :
				{
					HeroData tmpHeroData = HeroPrototype.getHeroPrototype (GameData.singleTon ().heroPrototype, tmpItemData.prototypeID);
					tmpQuality = tmpHeroData.quality;
				}
					break;
                case ItemType.heroSoul:
                    {
                        HeroData tmpHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, tmpItemData.prototypeID);
                        tmpQuality = tmpHeroData.quality;
                        tmpIsSoul = true;
                        // Only the soul variant gets the localized "HeroSoul_Soul" text appended
                        // after a space, and that name appears in the shop tip below.
                        tmpItemName = tmpItemName + " " + Localization.instance.Get("HeroSoul_Soul");
                    }
                    break;
				case ItemType.equipment :
				{
					EquipmentData tmpEquipmentData =EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, tmpItemData.prototypeID);
					tmpQuality = tmpEquipmentData.quality;
                    // As a side effect, writes the equipment's equipmentType into the shared
                    // equipSlot before either popup opens.
                    GameData.singleTon().equipSlot = tmpEquipmentData.equipmentType;
				}
					break;
				case ItemType.skill :
				{
					SkillData tmpSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, tmpItemData.prototypeID);
					tmpQuality = tmpSkillData.quality;
                    // Skills set the shared equipSlot to the fixed value 3 rather than a value
                    // read from data.
                    GameData.singleTon().equipSlot = 3;
				}
					break;
				case ItemType.piece :
				{
					PieceData tmpSkillPieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, tmpItemData.prototypeID);
					SkillData tmpSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, tmpSkillPieceData.skillID);
                    tmpQuality = tmpSkillData.quality;
                }
					break;
				case ItemType.consumeItem :
                    tmpQuality = 0;
                    break;
				default :
				{
					tmpQuality = 0;
				}
					break;
            }

            // The shared isShoping flag decides whether a single item is shown as a shop tip or in
            // the multi-item view.
            if(GameData.singleTon().isShoping)
            {
                // The tip text is built as localized "Shop_YouBought" + name + "X" + count +
                // localized "Shop_SkipToPackage". pSureCallBack is not attached on this path.
                PopViewManager.showTipShopItem(tmpItemName, Localization.instance.Get("Shop_YouBought") + tmpItemName + "X" + tmpItem.count + Localization.instance.Get("Shop_SkipToPackage"), (ItemType)tmpItemData.type, tmpItemData.itemIcon);
            }
            else
            {
                // Outside the shop, a single item uses the same multi-item view as the branch for
                // other counts.
                TipMultiItemView tipMulti = PopViewManager.showTipMultiItemView(pObtainItemMessage, false);
				if(pSureCallBack != null)
                {
                    // The callback is added to the view's closeEvent, so it runs when that event
                    // is raised rather than immediately.
                    tipMulti.closeEvent += pSureCallBack;
                }
            }
        }
        else
        {
            TipMultiItemView tipMulti = PopViewManager.showTipMultiItemView(pObtainItemMessage, false);

            if(pSureCallBack != null)
            {
                tipMulti.closeEvent += pSureCallBack;
            }
        }
    }

    /// <summary>
    /// 将物品转换为字符串
    /// </summary>
    /// <param name="pObtainItemMessage"></param>
    /// <param name="pSplit"></param>
    /// <returns></returns>
    public static string convertItemsToMessage(ObtainItemMessage pObtainItemMessage,string pSplit = ",")
    {
        // The result grows by concatenation, so an empty list returns string.Empty.
        string tmpContentString = string.Empty;
        foreach (ObtainItem item in pObtainItemMessage.obtainItems)
        {
            ItemData tmpItemData = ItemPrototype.getItemDataByID(item.itemID);
            int tmpQuality = 0;
            // Quality comes from the prototype tables. hero and heroSoul share the hero table, a
            // piece resolves to its skill through skillID, and every other type uses 0, which maps
            // to the yellow tag.
            switch ((ItemType)tmpItemData.type)
            {
                case ItemType.hero:
                case ItemType.heroSoul:
                    {
                        HeroData tmpHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, tmpItemData.prototypeID);
                        tmpQuality = tmpHeroData.quality;
                    }
                    break;
                case ItemType.equipment:
                    {
                        EquipmentData tmpEquipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, tmpItemData.prototypeID);
                        tmpQuality = tmpEquipmentData.quality;
                    }
                    break;
                case ItemType.skill:
                    {
                        SkillData tmpSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, tmpItemData.prototypeID);
                        tmpQuality = tmpSkillData.quality;
                    }
                    break;
                case ItemType.piece:
                    {
                        PieceData tmpSkillPieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, tmpItemData.prototypeID);
                        SkillData tmpSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, tmpSkillPieceData.skillID);
                        tmpQuality = tmpSkillData.quality;
                    }
                    break;
                case ItemType.consumeItem:
                    {
                        tmpQuality = 0;
                    }
                    break;


                default:
                    {
                        tmpQuality = 0;
                    }
                    break;
            }
            // Each entry is color tag + name + "*" + count + pSplit, so the separator also follows
            // the last item. For example, a quality-3 item named A with count 3 gives
            // "[70C2F1]A*3,", and counts of 10,000,000 or more are shortened by getShortNumber.
            tmpContentString += NounMapper.getColorStrByQuality(tmpQuality) + tmpItemData.itemName + "*" + NounMapper.getShortNumber(item.count) + pSplit;
        }

        return tmpContentString;
    }


}
