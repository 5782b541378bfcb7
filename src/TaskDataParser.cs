/*
 * Converts the task reward answer's JSON into TaskTakeRewardData by reading taskId, result and
 * message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskDataParser
{

	public static TaskTakeRewardData parseTaskTakeRewardData (JSONObject pJson)
	{
		TaskTakeRewardData t_data;
		t_data = new TaskTakeRewardData ();
		t_data.taskID = pJson.getInt ("taskId");
		t_data.result = pJson.getInt ("result");
		t_data.message = pJson.getStr ("message");

		return t_data;
	}
}
