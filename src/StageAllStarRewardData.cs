/*
 * Holds the all-star reward answer: reward, chapter and message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageAllStarRewardData
{
	public long rewardID;
	public int chapterID;
	public string message;
}
