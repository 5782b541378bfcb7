/*
 * Puts a command number into a JSON cmd field and hands it to GameData.sendJSON.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateDataRequester
{
	public static void requestUpdateDataByCommand (int pCmd)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", pCmd);
		GameData.singleTon ().sendJSON (t_j);
	}

}
