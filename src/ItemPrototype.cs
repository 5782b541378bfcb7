/*
 * Resolves items from the item table held on the GameData singleton and derives display facts from
 * them. Every lookup is a linear scan that returns the first matching row, and a miss returns a
 * new ItemData rather than null. The quality and type-label queries first fetch the ItemData by
 * itemID. They then switch on its type and follow prototypeID into the hero, equipment, skill,
 * piece or consumed-item table, so those tables must already be loaded on the singleton before
 * these helpers run.
 */
using System.Collections.Generic;

public class ItemPrototype
{
    /// <summary>
    /// Filled in payload order by PrototypeParser.parseItemPrototype. The static lookups always
    /// read the instance stored on the GameData singleton, not whichever object they are called
    /// through.
    /// </summary>
    public List<ItemData> items;

    /// <summary>
    /// 根据道具ID获取道具原型
    /// </summary>
    /// <returns>The item data by I.</returns>
    /// <param name="pItemID">P item I.</param>
    public static ItemData getItemDataByID(int pItemID)
    {
        // The scan stops at the first row whose itemID matches, so with duplicate IDs the earlier
        // row wins. An unknown ID falls through to a new ItemData, and that object's type then
        // decides which switch branch the callers below take.
        foreach (ItemData data in GameData.singleTon().itemPrototype.items) {
            if (data.itemID == pItemID) {
                return data;
            }
        }
        return new ItemData();
    }

    /// <summary>
    /// 根据原型ID以及类型获取道具原型
    /// </summary>
    public static ItemData getItemDataByPrototypeIDAndType(int pProID, int pType) {
        foreach (ItemData data in GameData.singleTon().itemPrototype.items) {
            // Both prototypeID and type must match, because one prototypeID can sit under several
            // item types. For example, hero and heroSoul items both point into the hero table.
            if (data.prototypeID == pProID && data.type == pType) {
                return data;
            }
        }
        return new ItemData();
    }


    /// <summary>
    /// 根据道具ID获取道具的品质
    /// </summary>
    public static int getQualityByID(int pItemID)
    {
        int _quality = 0;
        ItemData itemdata = getItemDataByID(pItemID);
        // Quality comes from the prototype the item points at. hero and heroSoul share the hero
        // table, while equipment and skill use their own tables. consumeItem and any unlisted type
        // report 0.
        switch ((ItemType)itemdata.type)
        {
            case ItemType.hero:
                HeroData hero = HeroPrototype.getHeroPrototype(
                                                    GameData.singleTon().heroPrototype, itemdata.prototypeID);
                _quality = hero.quality;
                break;

            case ItemType.heroSoul:
                HeroData heroSoul = HeroPrototype.getHeroPrototype(
                                                    GameData.singleTon().heroPrototype, itemdata.prototypeID);
                _quality = heroSoul.quality;
                break;

            case ItemType.equipment:
                EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(
                    GameData.singleTon().equipmentPrototype, itemdata.prototypeID);
                _quality = equipmentData.quality;
                break;

            case ItemType.skill:
                SkillData skillData = SkillPrototype.getSkillPrototype(
                    GameData.singleTon().skillPrototype, itemdata.prototypeID);
                _quality = skillData.quality;
                break;

            case ItemType.piece:
                // A piece has no quality of its own. Its prototypeID is a pieceID, and that
                // piece's skillID leads to the skill whose quality is returned, so a piece of a
                // quality-4 skill reports 4.
                PieceData pieceData = PiecePrototype.getPieceDataByID(
                    GameData.singleTon().piecePrototype, itemdata.prototypeID);
                SkillData skilldata = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,
                    pieceData.skillID);
                _quality = skilldata.quality;
                break;

            case ItemType.consumeItem:
                _quality = 0;
                break;

            default:
                _quality = 0;
                break;
        }

        return _quality;
    }

    /// <summary>
    /// 返回道具的类型文字
    /// </summary>
    public static string getTypeStringByID(int pItemID)
    {
        string prestring = string.Empty;

        ItemData itemdata = getItemDataByID(pItemID);
        // Each label goes through Localization by key; fortune and any unlisted type leave the
        // empty string.
        switch ((ItemType)itemdata.type)
        {
            case ItemType.fortune:
                prestring = string.Empty;
                break;
            case ItemType.privilege:
                prestring = Localization.instance.Get("Type_Privilege");
                break;
            case ItemType.hero:
                HeroData hero = HeroPrototype.getHeroPrototype(
                    GameData.singleTon().heroPrototype, itemdata.prototypeID);
                prestring = Localization.instance.Get("Type_Hero");
                break;

            case ItemType.heroSoul:
                HeroData heroSoul = HeroPrototype.getHeroPrototype(
                    GameData.singleTon().heroPrototype, itemdata.prototypeID);
                prestring = Localization.instance.Get("Type_HeroSoul");
                break;

            case ItemType.equipment:
                EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(
                    GameData.singleTon().equipmentPrototype, itemdata.prototypeID);
                // equipmentType 0, 1 and 2 map to the weapon, armor and ornament labels; any other
                // value leaves the string empty.
                if (equipmentData.equipmentType == 0)
                {
                    prestring = Localization.instance.Get("Type_Weapon");
                }
                else if (equipmentData.equipmentType == 1) {
                    prestring = Localization.instance.Get("Type_Armor");
                }
                else if (equipmentData.equipmentType == 2)
                {
                    prestring = Localization.instance.Get("Type_Ornament");
                }
                break;

            case ItemType.skill:
                SkillData skillData = SkillPrototype.getSkillPrototype(
                    GameData.singleTon().skillPrototype, itemdata.prototypeID);
                prestring = Localization.instance.Get("Type_Skill");
                break;

            case ItemType.piece:
                PieceData pieceData = PiecePrototype.getPieceDataByID(
                    GameData.singleTon().piecePrototype, itemdata.prototypeID);
                SkillData skill = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,
                    pieceData.skillID);
                prestring = Localization.instance.Get("Type_SkillPiece");
                break;

            case ItemType.consumeItem:
                // This lookup takes the item's own itemID, not its prototypeID. Only the
                // refineMaterial subtype is labelled as material; every other subtype gets the
                // tool label.
                ConsumedItemData consumedItemData = ConsumedItemPrototype.getConsumedItemPrototype(itemdata.itemID);
                if (consumedItemData.type == ConsumeItemType.refineMaterial)
                {
                    prestring = Localization.instance.Get("Type_Material");
                }
                else
                {
                    prestring = Localization.instance.Get("Type_Tool");
                }
                break;

            default:
                break;
        }
        return prestring;
    }

}
