/*
 * Holds the task ID, result code and message of a task reward answer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskTakeRewardData
{
	public int taskID; 
	public int result; 
	public string message; 
}
