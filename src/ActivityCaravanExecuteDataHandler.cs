/*
 * Sends the caravan execute request, which carries only the command, and raises the command's
 * event when the reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCaravanExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCaravanExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCaravanExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}
}
