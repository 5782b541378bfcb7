/*
 * Requests and parses the gold tree state (days left, current and total counts, cost and current
 * gold) into GameData and derives hasShakeTime from it. It refreshes notification signs on
 * whichever managers exist and raises the command's event. The execute handler reuses this parser
 * on its own reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityGoldTreeCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityGoldTreeCheckData = parseActivityGoldTreeCheckData(t_json);
		// hasShakeTime needs at least one day left and a true
		// ActivityGoldTreeCheckData.hasAvailable(). A dayLeft of 0 gives false without calling it.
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

	public static void requestActivityGoldTreeCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityGoldTreeCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityGoldTreeCheckData parseActivityGoldTreeCheckData (JSONObject pJson)
	{
		return new ActivityGoldTreeCheckData(){
			dayLeft = pJson.getInt("day"),
			currentCount = pJson.getInt("curCount"),
			totalCount = pJson.getInt("count"),
			cost = pJson.getInt("cost"),
			currentGold = pJson.getInt("golden")
		};
	}
}
