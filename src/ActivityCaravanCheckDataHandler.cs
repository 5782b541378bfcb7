/*
 * Parses the server's caravan check reply into an ActivityCaravanCheckData, stores it on GameData
 * and raises the command's event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCaravanCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		// Stored before callEvent so that listeners of the event read the new counts.
		GameData.singleTon ().activityCaravanCheckData = parseActivityCaravanCheckData (t_json);
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityCaravanCheckData parseActivityCaravanCheckData (JSONObject pJson)
	{
		return new ActivityCaravanCheckData(){
			caravanCount = pJson.getInt("caravanCount"),
			obtainCount = pJson.getInt("obtainCount")
		};
	}
}
