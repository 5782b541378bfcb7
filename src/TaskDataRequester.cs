/*
 * Sends the take-reward request for one task ID through GameData.sendJSON.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskDataRequester
{
	public static void requestTaskTakeRewardData (int pTaskID)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.taskTakeRewardData);
		t_j.AddField ("taskId", pTaskID);

		GameData.singleTon ().sendJSON (t_j);
	}
}
