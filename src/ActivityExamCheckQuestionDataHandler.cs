/*
 * Parses the exam question reply through ActivityExamDataParser into activityExamCheckQuestionData
 * on GameData, then raises the command's event for listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityExamCheckQuestionDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityExamCheckQuestionData = ActivityExamDataParser.parseActivityExamCheckQuestionData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}
}
