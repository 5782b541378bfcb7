/*
 * Converts JSONObject payloads into plain message objects through static parsers that each read a
 * fixed set of field keys. The obtain-item parser also walks an array and builds one entry per
 * element.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageDataParser {
    # region 刷新数据

    /// <summary>
    /// 刷新精力值信息
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static EnergyRefreshMessage parseEnergyRefreshMessage(JSONObject pJson)
    {

        // Reads "jl" into order, "tl" into energy and "lastRecover" into the refresh timestamp.
        EnergyRefreshMessage _EnergyRefreshMessage = new EnergyRefreshMessage
        {
            order = pJson.getInt("jl"),
            energy = pJson.getInt("tl"),
            lastRefreshTime = pJson.getLong("lastRecover")
        };

        
        return _EnergyRefreshMessage;
    }


    /// <summary>
    /// 刷新贡献度信息
    /// </summary>
    /// <param name="pJson"></param>
    public static ContributionRefreshMessage parseContributionRefreshMessage(JSONObject pJson)
    {
        // Reads the contribution value and its last-recover timestamp from the two militaryExploit
        // keys.
        ContributionRefreshMessage _EnergyRefreshMessage = new ContributionRefreshMessage
        {
            contribution = pJson.getInt("militaryExploit"),
            lastRefreshTime = pJson.getLong("militaryExploitLastRecoverTime")
        };
        return _EnergyRefreshMessage;
    }

    #endregion

    #region 获取物品信息

    /// <summary>
    /// 解析获取物品信息的Message
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static ObtainItemMessage parseObtainItemMessage(JSONObject pJson,string pKey = "getItemData")
    {
        ObtainItemMessage tmpObtainItemMessage = new ObtainItemMessage();
        // Created before the lookup, so the returned message holds an empty list rather than null
        // when the lookup yields null.
        tmpObtainItemMessage.obtainItems = new List<ObtainItem>();
        JSONObject tmpArrayData = pJson.GetField(pKey, JSONObject.Type.NULL);
        if (tmpArrayData != null)
        {
            foreach (JSONObject item in tmpArrayData.list)
            {
                ObtainItem tmpObtainItem = new ObtainItem();
                tmpObtainItem.itemID = item.getInt("itemId");
                // Levels below 1 are raised to 1 (for example, 0 or -2 become 1), and int.MaxValue
                // leaves no real upper cap.
                tmpObtainItem.itemLevel = Mathf.Clamp(item.getInt("itemLevel"),1,int.MaxValue);
                tmpObtainItem.count = item.getInt("count");
                tmpObtainItemMessage.obtainItems.Add(tmpObtainItem);
            }
        }
        return tmpObtainItemMessage;
    }



    #endregion

}
