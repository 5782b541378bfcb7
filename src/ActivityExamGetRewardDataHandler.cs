/*
 * Replaces activityExamGetRewardData with a new object without reading the reply, then raises the
 * command's event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityExamGetRewardDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon ().activityExamGetRewardData = new ActivityExamGetRewardData();
		GameData.singleTon().callEvent(tCmd);
	}
}
