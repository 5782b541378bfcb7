/*
 * Sends the cumulative login execute request with only its command, and raises the command's event
 * on the reply without reading it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCumulationLoginExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCumulationLoginExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCumulationLoginExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}
}
