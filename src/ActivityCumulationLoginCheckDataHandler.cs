/*
 * Requests and parses the cumulative login state, mapping times to count and receiveState to
 * canTake. canTake also sets GameData.hasLoginReward. When a top manager exists, its function
 * manager refreshes its notification signs and its function button visibility before the command's
 * event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCumulationLoginCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCumulationLoginCheckData = parseActivityCumulationLoginCheckData(t_json);
		GameData.singleTon().hasLoginReward = GameData.singleTon ().activityCumulationLoginCheckData.canTake;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
			GameData.singleTon().currentTopMgr.funcMgr.checkFunctionButtonShow();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCumulationLoginCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCumulationLoginCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityCumulationLoginCheckData parseActivityCumulationLoginCheckData (JSONObject pJson)
	{
		// canTake holds only for a receiveState of exactly 1. A value of 0, 2 or any other gives
		// false.
		return new ActivityCumulationLoginCheckData(){
			count = pJson.getInt ("times"),
			canTake = pJson.getInt("receiveState") == 1
		};
	}
}
