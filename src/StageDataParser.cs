/*
 * Static converters from server JSON into the stage reward and sweep data classes. Each method
 * builds a fresh object and reads its fields through JSONObject getters, and several JSON keys
 * differ from the field names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageDataParser
{

	public static StageReward parseStageReward (JSONObject pJson)
	{
		StageReward t_r;
		t_r = new StageReward ();
		t_r.rewardID = pJson.getLong ("rewardId");
		t_r.chapterID = pJson.getInt ("chapterId");
		// For both isReceive and passType, only a value of exactly 1 counts as true.
		t_r.hasTaken = pJson.getInt ("isReceive") == 1 ? true : false;
		t_r.isAllStar = pJson.getInt ("passType") == 1 ? true : false;
		return t_r;
	}

	public static StageRewardData parseStageRewardData (JSONObject pJson)
	{
		StageRewardData t_data;
		t_data = new StageRewardData ();
		t_data.rewards = new List<StageReward> ();
		// Each element of dataList becomes one StageReward, in order.
		JSONObject t_j = pJson.GetField ("dataList", JSONObject.Type.NULL);
		foreach (JSONObject t_jStage in t_j.list) {
			t_data.rewards.Add (parseStageReward (t_jStage));
		}

		return t_data;
	}

	/// <summary>
	/// Reads the same three keys as parseStageAllStarRewardData, but into a different class.
	/// </summary>
	public static StageNormalRewardData parseStageNormalRewardData (JSONObject pJson)
	{
		StageNormalRewardData t_data;
		t_data = new StageNormalRewardData ();
		t_data.rewardID = pJson.getLong ("rewardId");
		t_data.chapterID = pJson.getInt ("chapterId");
		t_data.message = pJson.getStr ("msg");
		return t_data;
	}

	public static StageAllStarRewardData parseStageAllStarRewardData (JSONObject pJson)
	{
		StageAllStarRewardData t_data;
		t_data = new StageAllStarRewardData ();
		t_data.rewardID = pJson.getLong ("rewardId");
		t_data.chapterID = pJson.getInt ("chapterId");
		t_data.message = pJson.getStr ("msg");
		return t_data;
	}

	public static StageSweepCheckData parseStageSweepCheckData (JSONObject pJson)
	{
		StageSweepCheckData t_data;
		t_data = new StageSweepCheckData ();
		// The coolTime key is read as a long into cdTime, and perTime fills cdTimePerAdd.
		t_data.cdTime = pJson.getLong ("coolTime");
		t_data.cdTimePerAdd = pJson.getInt ("perTime");
		t_data.maxSweepCount = pJson.getInt("maxSweepCount");
		return t_data;
	}

	public static StageSweepExecuteData parseStageSweepExecuteData (JSONObject pJson)
	{
		StageSweepExecuteData t_data;
		t_data = new StageSweepExecuteData ();
		t_data.prestige = pJson.getInt ("prestige");
		// The silver key is stored in money.
		t_data.money = pJson.getInt ("silver");
		t_data.exp = pJson.getInt ("exp");
		return t_data;
	}
}
