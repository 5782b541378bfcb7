/*
 * Parses the demand execute reply into ActivityDemandExecuteData on GameData and copies its
 * askTimes into the stored check data. This keeps the remaining times current without another
 * check request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityDemandExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDemandExecuteData = parseActivityDemandExecuteData(t_json);
		// Skipped when no check reply has been stored yet; the execute data still holds the count.
		if (GameData.singleTon ().activityDemandCheckData != null) {
			GameData.singleTon().activityDemandCheckData.timesLeft = GameData.singleTon ().activityDemandExecuteData.timesLeft;
		}
		// Raised after the copy, so listeners see both records updated.
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityDemandExecuteData parseActivityDemandExecuteData (JSONObject pJson)
	{
		return new ActivityDemandExecuteData(){
			timesLeft = pJson.getInt("askTimes"),
			freeTimesLeft = pJson.getInt("free_times"),
			goldCost = pJson.getInt("cost"),
			bingoNumber = pJson.getInt("win"),
			multiple = pJson.getInt("gifts"),
			gainedContribution = pJson.getInt("rewards")
		};
	}

	public static void requestActivityDemandExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDemandExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}
}
