/*
 * Handles the cook execute reply with the check handler's parser, so that reply carries the same
 * plumwineData array. It then refreshes the same flag and notification signs before the event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCookExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCookCheckData = ActivityCookCheckDataHandler.parseActivityCookCheckData(t_json);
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

	/// <summary>
	/// pHeroID, pLevel and pMode go out as the heroId, level and mode fields.
	/// </summary>
	public static void requestActivityCookExecuteData(int pHeroID, int pLevel, int pMode)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCookExecuteData);
		t_j.AddField ("heroId", pHeroID);
		t_j.AddField ("level", pLevel);
		t_j.AddField ("mode", pMode);
		GameData.singleTon ().sendJSON (t_j);
	}
}
