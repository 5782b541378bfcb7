/*
 * Holds the normal reward answer: reward, chapter and message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageNormalRewardData
{
	public long rewardID;
	public int chapterID;
	public string message;
}
