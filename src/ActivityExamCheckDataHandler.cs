/*
 * Stores a new ActivityExamCheckData on GameData without reading the reply, then raises the
 * command's event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityExamCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon ().activityExamCheckData = new ActivityExamCheckData();
		GameData.singleTon().callEvent(tCmd);
	}
}
