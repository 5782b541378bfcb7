/*
 * Requests and parses the declare war state into ActivityDeclareWarCheckData on GameData and sets
 * hasWarToDeclare from it. It refreshes the top manager's and activity manager's notification
 * signs where present and raises the event. The execute handler reuses this parser.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityDeclareWarCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDeclareWarCheckData = parseActivityDeclareWarCheckData(t_json);
		// Only state 1103 sets the flag; 1102 or any other value clears it.
		GameData.singleTon().hasWarToDeclare = GameData.singleTon ().activityDeclareWarCheckData.state == 1103;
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

	public static void requestActivityDeclareWarCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDeclareWarCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityDeclareWarCheckData parseActivityDeclareWarCheckData (JSONObject pJson)
	{
		ActivityDeclareWarCheckData t_data;
		t_data = new ActivityDeclareWarCheckData();
		t_data.state = pJson.getInt("state");
		t_data.timeLeftForNext = pJson.getLong("nextBeginTime");
		// currentEndTime is read only for states 1102 and 1103. Otherwise timeLeftForCurrent keeps
		// its default.
		if(t_data.state == 1102 || t_data.state == 1103)
		{
			t_data.timeLeftForCurrent = pJson.getLong("currentEndTime");
		}
		return t_data;
	}
}
