/*
 * Parses the demand check reply into ActivityDemandCheckData on GameData. When a demand is in
 * progress, the same reply is also parsed as result data, so its roll fields sit at the top level
 * of that reply. The command's event follows both.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityDemandCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDemandCheckData = parseActivityDemandCheckData(t_json);
		// isInProcess is true only when the reply's type is 1.
		if(GameData.singleTon ().activityDemandCheckData.isInProcess)
		{
			GameData.singleTon().activityDemandResultData = ActivityDemandResultDataHandler.parseActivityDemandResultData (t_json);
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityDemandCheckData parseActivityDemandCheckData (JSONObject pJson)
	{
		return new ActivityDemandCheckData(){
			isInProcess = pJson.getInt("type") == 1,
			timesLeft = pJson.getInt("askTimes"),
			nextVipLevel = pJson.getInt("nextLevel"),
			nextTotalTimes = pJson.getInt("nextTimes")
		};
	}

	public static void requestActivityDemandCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDemandCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}
}
