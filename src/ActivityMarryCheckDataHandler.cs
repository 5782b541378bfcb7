/*
 * Parses the ActivityMarry check answer into GameData.activityMarryCheckData and then fires the
 * event of that command; requestActivityMarryCheckData sends the request that leads to this
 * answer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityMarryCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityMarryCheckData = parseActivityMarryCheckData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityMarryCheckData parseActivityMarryCheckData (JSONObject pJson)
	{
		// The JSON keys differ from the field names: nextLevel fills nextVIP, doubledcost fills
		// doubleCost and killcost fills allCost.
		return new ActivityMarryCheckData(){
			times = pJson.getInt("times"),
			nextVIP = pJson.getInt("nextLevel"),
			nextVipTimes = pJson.getInt("nextTimes"),
			doubleCost = pJson.getInt("doubledcost"),
			allCost = pJson.getInt("killcost")
		};
	}

	public static void requestActivityMarryCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityMarryCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}
}
