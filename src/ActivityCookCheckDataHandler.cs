/*
 * Requests and parses the cook activity's state. The reply's plumwineData array becomes a list of
 * WineData, which is stored on GameData with a flag for whether any wine is left. The handler then
 * refreshes the notification signs of the top manager's function bar and of the open activity
 * manager, each only if present, and raises the command's event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCookCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCookCheckData = parseActivityCookCheckData(t_json);
		// hasMoreWine is true when the list holds at least one wine: two entries give true, an
		// empty array gives false.
		GameData.singleTon ().hasMoreWine = GameData.singleTon().activityCookCheckData.wines.Count>0;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCookCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCookCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityCookCheckData parseActivityCookCheckData (JSONObject pJson)
	{
		ActivityCookCheckData t_data;
		t_data = new ActivityCookCheckData ();
		t_data.wines = new List<WineData>();
		JSONObject t_wineArray = pJson.GetField("plumwineData" , JSONObject.Type.NULL);
		
		// Each array element becomes one WineData, kept in array order.
		foreach (JSONObject t_wineJson in t_wineArray.list) {
			WineData t_wine = new WineData();
			t_wine.wineLevel = t_wineJson.getInt("level");
			t_wine.exp = t_wineJson.getInt("exp");
			t_wine.time = t_wineJson.getLong("time");
			t_data.wines.Add(t_wine);
		}
		
		return t_data;
	}
}
