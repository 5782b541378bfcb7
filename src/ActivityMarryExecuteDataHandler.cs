/*
 * Parses the ActivityMarry execute answer into GameData.activityMarryExecuteData and then fires
 * the event of that command. requestActivityMarryExecuteData sends the chosen skill indexes
 * together with the doubled and kill flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityMarryExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon().activityMarryExecuteData = parseActivityMarryExecuteData(t_json);
		// When a check answer is already held, its times value is overwritten with the execute
		// answer's times, so the two agree without a new check request.
		if(GameData.singleTon().activityMarryCheckData != null)
		{
			GameData.singleTon ().activityMarryCheckData.times = GameData.singleTon().activityMarryExecuteData.times;
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityMarryExecuteData parseActivityMarryExecuteData (JSONObject pJson)
	{
		ActivityMarryExecuteData t_data;
		t_data = new ActivityMarryExecuteData();
		t_data.times = pJson.getInt ("times");
		// Only a result of exactly 1 sets isRight.
		t_data.isRight = pJson.getInt ("result") == 1;
		t_data.gainedSP = pJson.getInt ("addPoint");
		// Each element of the cosumeIds array is read as a long and added to consumedSkillIndexes
		// in the same order.
		JSONObject t_hint = pJson.GetField("cosumeIds", JSONObject.Type.NULL);
		t_data.consumedSkillIndexes = new List<long>();
		for (int i = 0; i < t_hint.list.Count; i++) {
			JSONObject t_u = (JSONObject)t_hint.list [i];
			t_data.consumedSkillIndexes.Add(t_u.getLong());
		}
		return t_data;
	}

	public static void requestActivityMarryExecuteData(List<long> pIndexes, bool pIsDouble, bool pIsAllTaken)
	{
		JSONObject t_ids;
		t_ids = new JSONObject (JSONObject.Type.ARRAY);
		for (int i = 0; i < pIndexes.Count; i++) {
			t_ids.Add (new JSONObject(pIndexes[i]));
		}
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityMarryExecuteData);
		t_j.AddField ("ids", t_ids);
		// Both flags go out as 1 for true and 0 for false.
		t_j.AddField ("doubled", pIsDouble ? 1 : 0);
		t_j.AddField ("kill", pIsAllTaken ? 1 : 0);
		GameData.singleTon ().sendJSON (t_j);
	}
}
