/*
 * Stores a new ActivityExamAnswerAllData on GameData, ignoring the reply body, then raises the
 * command's event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityExamAnswerAllDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon ().activityExamAnswerAllData = new ActivityExamAnswerAllData();
		GameData.singleTon().callEvent(tCmd);
	}
}
