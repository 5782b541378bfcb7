/*
 * Handles the shake reply, which carries both the refreshed gold tree state and the reward. The
 * state goes through the check handler's parser and the reward into ActivityGoldTreeExecuteData.
 * The flag and notification signs are then refreshed as in the check handler before the event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityGoldTreeExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		// The check data is stored first, so that hasShakeTime below reads the new dayLeft.
		GameData.singleTon ().activityGoldTreeCheckData = ActivityGoldTreeCheckDataHandler.parseActivityGoldTreeCheckData (t_json);
		GameData.singleTon ().activityGoldTreeExecuteData = parseActivityGoldTreeExecuteData(t_json);
		GameData.singleTon ().hasShakeTime = GameData.singleTon ().activityGoldTreeCheckData.dayLeft > 0 && ActivityGoldTreeCheckData.hasAvailable ();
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

	public static void requestActivityGoldTreeExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityGoldTreeExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityGoldTreeExecuteData parseActivityGoldTreeExecuteData (JSONObject pJson)
	{
		// Only the reply's reward field goes into the execute data; the state fields stay with the
		// check data.
		return new ActivityGoldTreeExecuteData(){
			rewardGold = pJson.getInt ("reward")
		};
	}
}
