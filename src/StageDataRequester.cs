/*
 * Builds the stage requests and sends them to the game server through GameData.sendJSON. Each
 * message carries a cmd from CommandName and, where needed, one ID field. The methods return
 * nothing, and the answers arrive separately.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageDataRequester
{
	public static void requestStageRewardData ()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageRewardData);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageTakeRewardData (long pRewardID)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageTakeRewardData);
		// rewardId names the reward to take.
		t_j.AddField ("rewardId", pRewardID);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageNormalRewardData ()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageNormalRewardData);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageAllStarRewardData ()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageAllStarRewardData);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageSweepCheckData ()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageSweepCheckData);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageSweepExecuteData (int pStageID)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageSweepExecuteData);
		// The sweep request sends the stage as counterpartId, while both reset requests use
		// stageId.
		t_j.AddField ("counterpartId", pStageID);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageResetChallengeData (int pStageID)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageResetChallengeData);
		t_j.AddField ("stageId", pStageID);

		GameData.singleTon ().sendJSON (t_j);
	}

	public static void requestStageResetSweepData (int pStageID)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.stageResetSweepData);
		t_j.AddField ("stageId", pStageID);

		GameData.singleTon ().sendJSON (t_j);
	}
}
