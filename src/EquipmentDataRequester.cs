/*
 * Builds the equipment command messages for add, change, unload, enhance, refine and sell, and
 * sends each through GameData.singleTon().sendJSON. The same equipment index goes out under a
 * different key per command: id for add, equipPkid for unload and refine, pkid for enhance, and
 * srcId and modId for change. Selling takes a list. The single-index overload wraps its argument
 * into a one-element list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentDataRequester {

    public static void requestEquipmentAddData(int pHeroID, long pEquipmentIndex) {

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.equipmentAddData);
        json.AddField("heroId", pHeroID);
        json.AddField("id", pEquipmentIndex);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestEquipmentChangeData(int pHeroID, long pSrcEquipmenIndex, long pTgtEquipmentIndex)
    {

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.equipmentChangeData);
        json.AddField("heroId", pHeroID);
        // srcId is the first index argument and modId is the second.
        json.AddField("srcId", pSrcEquipmenIndex);
        json.AddField("modId", pTgtEquipmentIndex);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestEquipmentUnloadData(int pHeroID, long pEquipmentIndex) {

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.equipmentUnloadData);
        json.AddField("heroId", pHeroID);
        json.AddField("equipPkid", pEquipmentIndex);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestEquipmentEnhanceData(long pEquipmentIndex) {

        JSONObject json = new JSONObject();

        json.AddField("cmd", CommandName.equipmentEnhanceData);
        json.AddField("pkid", pEquipmentIndex);
        GameData.singleTon().sendJSON(json);
    }


    public static void requestEquipmentRefineData(long pEquipmentIndex, Dictionary<int,int> pConsumeDic)
    {

        JSONObject json = new JSONObject();

        json.AddField("cmd", CommandName.equipmentRefineData);
        json.AddField("equipPkid", pEquipmentIndex);

        JSONObject itemListJson = new JSONObject(JSONObject.Type.ARRAY);

        foreach (int lpitemID in pConsumeDic.Keys)
        {

            // Items with a count of zero are left out of the props array.
            if (pConsumeDic[lpitemID] == 0) continue;

            JSONObject itemJson = new JSONObject(JSONObject.Type.OBJECT);

            itemJson.AddField("itemId", lpitemID);
            itemJson.AddField("count", pConsumeDic[lpitemID]);

            itemListJson.Add(itemJson);
        }

        // props is attached only if some count is above zero. With {5:0, 7:2} it is
        // [{itemId:7,count:2}]. With {5:0} or an empty dictionary, the message has no props key at
        // all.
        bool flag = false;
        foreach (int lpitemCount in pConsumeDic.Values) {

            if (lpitemCount > 0) {
                flag = true;
                break;
            }
        }

        if (flag)
        {
            json.AddField("props", itemListJson);
        }

        GameData.singleTon().sendJSON(json);

    }

    public static void requestEquipmentSellData(List<long> pSoldIndexes)
    {

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.equipmentSellData);

        JSONObject arrayJson = new JSONObject(JSONObject.Type.ARRAY);
        json.AddField("ids", arrayJson);

        foreach (long lpindex in pSoldIndexes) {
            // Each index becomes a numeric element of the ids array, in list order.
            arrayJson.Add(new JSONObject(lpindex));
        }

        GameData.singleTon().sendJSON(json);

    }

    /// <summary>
    /// Convenience overload: it takes one index and passes a one-element list to the list version.
    /// </summary>
    public static void requestEquipmentSellData(long pSoldIndex) {

        List<long> soldList = new List<long>();

        soldList.Add(pSoldIndex);

        requestEquipmentSellData(soldList);
    }

}
