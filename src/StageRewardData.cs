/*
 * Holds the parsed stage rewards and looks up a chapter's all-star reward in GameData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageRewardData
{
	public List<StageReward> rewards;

	public static StageReward getStageRewardByChapterID (int pChapterID)
	{
		foreach (StageReward t_reward in GameData.singleTon().stageRewardData.rewards) {
			if (t_reward.isAllStar && pChapterID == t_reward.chapterID) {
				return t_reward;
			}
		}
		// If the chapter has no all-star reward, a new one marked as taken is returned, so callers
		// never get null.
		StageReward t_newReward = new StageReward ();
		t_newReward.hasTaken = true; 
		return t_newReward;
	}
}
