/*
 * Handles the declare war execute reply by parsing it with the check handler's parser into the
 * check data. It clears hasWarToDeclare, refreshes the notification signs where a manager is
 * present and raises the event. The request carries only the command.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityDeclareWarExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDeclareWarCheckData = ActivityDeclareWarCheckDataHandler.parseActivityDeclareWarCheckData(t_json);
		// Cleared without looking at the reply's state, unlike the check handler, which tests for
		// 1103.
		GameData.singleTon().hasWarToDeclare = false;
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

	public static void requestActivityDeclareWarExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDeclareWarExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}

	/// <summary>
	/// Reads the same fields as the check parser, with the same state condition, into an
	/// ActivityDeclareWarExecuteData.
	/// </summary>
	public static ActivityDeclareWarExecuteData parseActivityDeclareWarExecuteData (JSONObject pJson)
	{
		ActivityDeclareWarExecuteData t_data;
		t_data = new ActivityDeclareWarExecuteData();
		t_data.state = pJson.getInt("state");
		t_data.timeLeftForNext = pJson.getLong("nextBeginTime");
		if(t_data.state == 1102 || t_data.state == 1103)
		{
			t_data.timeLeftForCurrent = pJson.getLong("currentEndTime");
		}
		return t_data;
	}
}
