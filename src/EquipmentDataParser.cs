/*
 * Turns equipment replies from the server into typed result objects. Most methods read one nested
 * equipment object and copy the same six keys into a new PlayerEquipment. They differ only in the
 * outer key (equip, nEquip or oEquip) and in the result type. Enhance reads three flat integers.
 * Sell reads a silver total plus an array of sold ids.
 */
using UnityEngine;

public class EquipmentDataParser {

    public static EquipmentUpdateData parseEquipmentUpdateData(JSONObject pJson) {

        EquipmentUpdateData result = new EquipmentUpdateData();

        result.newEquipment = new PlayerEquipment();
        // The mapping is the same in every equipment block here. "id" fills equipmentIndex, the
        // long value the requesters send back as id, pkid or equipPkid. "equipId" fills
        // equipmentID, "heroId" fills heroID and "grade" becomes equipmentLevel, followed by
        // refineLevel and refineValue.
        JSONObject equipment = pJson.GetField("equip", JSONObject.Type.NULL);
        result.newEquipment.equipmentIndex = equipment.getLong("id");
        result.newEquipment.equipmentID = equipment.getInt("equipId");
        result.newEquipment.heroID = equipment.getInt("heroId");
        result.newEquipment.equipmentLevel = equipment.getInt("grade");
        result.newEquipment.refineLevel = equipment.getInt("refineLevel");
        result.newEquipment.refineValue = equipment.getInt("refineValue");

        return result;
    }

    public static EquipmentAddData parseEquipmentAddData(JSONObject pJson)
    {

        EquipmentAddData result = new EquipmentAddData();

        // The add reply carries heroId at the top level as well as inside nEquip. Both are kept,
        // in result.heroID and in newEquipment.heroID.
        result.heroID = pJson.getInt("heroId");

        result.newEquipment = new PlayerEquipment();
        JSONObject equipment = pJson.GetField("nEquip", JSONObject.Type.NULL);
        result.newEquipment.equipmentIndex = equipment.getLong("id");
        result.newEquipment.equipmentID = equipment.getInt("equipId");
        result.newEquipment.heroID = equipment.getInt("heroId");
        result.newEquipment.equipmentLevel = equipment.getInt("grade");
        result.newEquipment.refineLevel = equipment.getInt("refineLevel");
        result.newEquipment.refineValue = equipment.getInt("refineValue");

        return result;

    }

    public static EquipmentChangeData parseEquipmentChangeData(JSONObject pJson) {

        EquipmentChangeData result = new EquipmentChangeData();

        result.heroID = pJson.getInt("heroId");

        result.newEquipment = new PlayerEquipment();
        JSONObject newEquipment = pJson.GetField("nEquip", JSONObject.Type.NULL);
        result.newEquipment.equipmentIndex = newEquipment.getLong("id");
        result.newEquipment.equipmentID = newEquipment.getInt("equipId");
        result.newEquipment.heroID = newEquipment.getInt("heroId");
        result.newEquipment.equipmentLevel = newEquipment.getInt("grade");
        result.newEquipment.refineLevel = newEquipment.getInt("refineLevel");
        result.newEquipment.refineValue = newEquipment.getInt("refineValue");

        result.oldEquipment = new PlayerEquipment();
        // The replaced item comes from "oEquip" and is parsed exactly like the new one from
        // "nEquip".
        JSONObject oldEquipment = pJson.GetField("oEquip", JSONObject.Type.NULL);
        result.oldEquipment.equipmentIndex = oldEquipment.getLong("id");
        result.oldEquipment.equipmentID = oldEquipment.getInt("equipId");
        result.oldEquipment.heroID = oldEquipment.getInt("heroId");
        result.oldEquipment.equipmentLevel = oldEquipment.getInt("grade");
        result.oldEquipment.refineLevel = oldEquipment.getInt("refineLevel");
        result.oldEquipment.refineValue = oldEquipment.getInt("refineValue");

        return result;

    }

    /// <summary>
    /// Same shape as the update parser, but the result is stored as unloadEquipment.
    /// </summary>
    public static EquipmentUnloadData parseEquipmentUnloadData(JSONObject pJson)
    {

        EquipmentUnloadData result = new EquipmentUnloadData();
        result.unloadEquipment = new PlayerEquipment();
        JSONObject equipment = pJson.GetField("equip", JSONObject.Type.NULL);
        result.unloadEquipment.equipmentIndex = equipment.getLong("id");
        result.unloadEquipment.equipmentID = equipment.getInt("equipId");
        result.unloadEquipment.heroID = equipment.getInt("heroId");
        result.unloadEquipment.equipmentLevel = equipment.getInt("grade");
        result.unloadEquipment.refineLevel = equipment.getInt("refineLevel");
        result.unloadEquipment.refineValue = equipment.getInt("refineValue");

        return result;

    }

    public static EquipmentEnhanceData parseEquipmentEnhanceData(JSONObject pJson) {
        // No nested object is read here, and the key "upgrade" fills upgradeLevel.
        EquipmentEnhanceData result = new EquipmentEnhanceData() {
            oldLevel = pJson.getInt("oldLevel"),
            upgradeLevel = pJson.getInt("upgrade"),
            newLevel = pJson.getInt("newLevel")
        };

        return result;
    }

    public static EquipmentRefineData parseEquipmentRefineData(JSONObject pJson) {
        EquipmentRefineData result = new EquipmentRefineData();
        result.newEquipment = new PlayerEquipment();
        JSONObject equipment = pJson.GetField("equip", JSONObject.Type.NULL);
        result.newEquipment.equipmentIndex = equipment.getLong("id");
        result.newEquipment.equipmentID = equipment.getInt("equipId");
        result.newEquipment.heroID = equipment.getInt("heroId");
        result.newEquipment.equipmentLevel = equipment.getInt("grade");
        result.newEquipment.refineLevel = equipment.getInt("refineLevel");
        result.newEquipment.refineValue = equipment.getInt("refineValue");
        return result;
    }

    public static EquipmentSellData parseEquipmentSellData(JSONObject pJson) {

        EquipmentSellData result = new EquipmentSellData();

        // "silver" becomes totalMoney.
        result.totalMoney = pJson.getInt("silver");

        JSONObject arrayJson = pJson.GetField("sellIds", JSONObject.Type.NULL);
        // The array is sized from the sellIds list and filled by index. Three ids give a
        // three-slot array; an empty list gives a zero-length array.
        result.soldEquipmentIndexes = new long[arrayJson.list.Count];

        for (int i = 0; i < arrayJson.list.Count; i++)
        {

            JSONObject lpjson = (JSONObject)arrayJson.list[i];
            // Each element is a bare number read as a long, the same form in which
            // requestEquipmentSellData sends its ids.
            result.soldEquipmentIndexes[i] = lpjson.getLong();

        }

        return result;
    }

}
