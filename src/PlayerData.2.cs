using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillFindPieceData
{
	public int type;
	public int pieceID;
	public long targetPlayerID;
	public string targetName;
	public int targetHeroID;
}

public class SkillMixData
{
}

public class SkillRecycleData
{
	public int gainSP;
	public long[] consumeSkillIndexes;
}

public class SkillUnloadData
{
	public PlayerSkill unloadSkill;
}

public class SkillUpdateData
{
	public PlayerSkill newSkill;
}

public class SkillUpgradeData
{
	public long skillIndex;
	public int skillLevel;
	public int consumeSP;
}

public class StageAllStarRewardData
{
	public long rewardID;
	public int chapterID;
	public string message;
}

public class StageDataParser
{

	public static StageReward parseStageReward (JSONObject pJson)
	{
		StageReward t_r;
		t_r = new StageReward ();
		t_r.rewardID = pJson.getLong ("rewardId");
		t_r.chapterID = pJson.getInt ("chapterId");
		t_r.hasTaken = pJson.getInt ("isReceive") == 1 ? true : false;
		t_r.isAllStar = pJson.getInt ("passType") == 1 ? true : false;
		return t_r;
	}

	public static StageRewardData parseStageRewardData (JSONObject pJson)
	{
		StageRewardData t_data;
		t_data = new StageRewardData ();
		t_data.rewards = new List<StageReward> ();
		JSONObject t_j = pJson.GetField ("dataList", JSONObject.Type.NULL);
		foreach (JSONObject t_jStage in t_j.list) {
			t_data.rewards.Add (parseStageReward (t_jStage));
		}

		return t_data;
	}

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
		t_data.money = pJson.getInt ("silver");
		t_data.exp = pJson.getInt ("exp");
		return t_data;
	}
}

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

public class StageNormalRewardData
{
	public long rewardID;
	public int chapterID;
	public string message;
}

public class StageResetChallengeData
{
}

public class StageResetSweepData
{
}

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
		StageReward t_newReward = new StageReward ();
		t_newReward.hasTaken = true; 
		return t_newReward;
	}
}

public class StageSweepCheckData
{
	public long cdTime;
	public int cdTimePerAdd;
	public int maxSweepCount;
}

public class StageSweepExecuteData
{
	public int prestige;
	public int money;
	public int exp;
}

public class StageTakeRewardData
{
}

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

public class TaskTakeRewardData
{
	public int taskID; 
	public int result; 
	public string message; 
}

public class UpdateArrangeHeroData
{
}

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

public class UpdateEquipmentData
{
	public List<UpdateEquipment> updateEquipments;
}

public class UpdateHeroData
{
	public List<UpdateHero> updateHeros;
}

public class UpdateHeroSoulData
{
	public List<UpdateHeroSoul> updateHeroSouls;
}

public class UpdateItemData
{
	public List<UpdateItem> updateItems;

}

public class UpdateMailData
{
	public List<UpdateMail> updateMails;
}

public class UpdatePieceData
{
}

public class UpdateSkillData
{
	public List<UpdateSkill> updateSkills;
}

public class UpdateStageData
{
	public List<UpdateStage> updateStages;
}

public class UpdateStateData
{
	public List<int> updateStates;
	public Dictionary<int, bool> updateStateDic;

	public UpdateStateData ()
	{
		Dictionary<int, bool> t_dic;

		t_dic = new Dictionary<int, bool> ();
		t_dic.Add (CommandName.arrangeData, false);
		t_dic.Add (CommandName.playerData, false);
		t_dic.Add (CommandName.playerStageData, false);
		t_dic.Add (CommandName.playerHeroData, false);
		t_dic.Add (CommandName.playerHeroSoulData, false);
		t_dic.Add (CommandName.playerEquipmentData, false);
		t_dic.Add (CommandName.playerSkillData, false);
		t_dic.Add (CommandName.playerPieceData, false);
		t_dic.Add (CommandName.playerItemData, false);
		t_dic.Add (CommandName.playerTaskData, false);
		updateStateDic = t_dic;
	}
}

public class UpdateTaskData
{
	public List<int> updateIDs;
}

public class ActivityCaravanCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCaravanCheckData = parseActivityCaravanCheckData (t_json);
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityCaravanCheckData parseActivityCaravanCheckData (JSONObject pJson)
	{
		return new ActivityCaravanCheckData(){
			caravanCount = pJson.getInt("caravanCount"),
			obtainCount = pJson.getInt("obtainCount")
		};
	}
}

public class ActivityCaravanExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCaravanExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCaravanExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}
}

public class ActivityCookCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCookCheckData = parseActivityCookCheckData(t_json);
		GameData.singleTon ().hasMoreWine = GameData.singleTon().activityCookCheckData.wines.Count>0;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCookCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCookCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityCookCheckData parseActivityCookCheckData (JSONObject pJson)
	{
		ActivityCookCheckData t_data;
		t_data = new ActivityCookCheckData ();
		t_data.wines = new List<WineData>();
		JSONObject t_wineArray = pJson.GetField("plumwineData" , JSONObject.Type.NULL);
		
		foreach (JSONObject t_wineJson in t_wineArray.list) {
			WineData t_wine = new WineData();
			t_wine.wineLevel = t_wineJson.getInt("level");
			t_wine.exp = t_wineJson.getInt("exp");
			t_wine.time = t_wineJson.getLong("time");
			t_data.wines.Add(t_wine);
		}
		
		return t_data;
	}
}

public class ActivityCookExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCookCheckData = ActivityCookCheckDataHandler.parseActivityCookCheckData(t_json);
		GameData.singleTon ().hasMoreWine = GameData.singleTon().activityCookCheckData.wines.Count>0;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCookExecuteData(int pHeroID, int pLevel, int pMode)
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCookExecuteData);
		t_j.AddField ("heroId", pHeroID);
		t_j.AddField ("level", pLevel);
		t_j.AddField ("mode", pMode);
		GameData.singleTon ().sendJSON (t_j);
	}
}

public class ActivityCumulationLoginCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityCumulationLoginCheckData = parseActivityCumulationLoginCheckData(t_json);
		GameData.singleTon().hasLoginReward = GameData.singleTon ().activityCumulationLoginCheckData.canTake;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
			GameData.singleTon().currentTopMgr.funcMgr.checkFunctionButtonShow();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityCumulationLoginCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityCumulationLoginCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityCumulationLoginCheckData parseActivityCumulationLoginCheckData (JSONObject pJson)
	{
		return new ActivityCumulationLoginCheckData(){
			count = pJson.getInt ("times"),
			canTake = pJson.getInt("receiveState") == 1
		};
	}
}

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

public class ActivityDeclareWarCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDeclareWarCheckData = parseActivityDeclareWarCheckData(t_json);
		GameData.singleTon().hasWarToDeclare = GameData.singleTon ().activityDeclareWarCheckData.state == 1103;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityDeclareWarCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDeclareWarCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityDeclareWarCheckData parseActivityDeclareWarCheckData (JSONObject pJson)
	{
		ActivityDeclareWarCheckData t_data;
		t_data = new ActivityDeclareWarCheckData();
		t_data.state = pJson.getInt("state");
		t_data.timeLeftForNext = pJson.getLong("nextBeginTime");
		if(t_data.state == 1102 || t_data.state == 1103)
		{
			t_data.timeLeftForCurrent = pJson.getLong("currentEndTime");
		}
		return t_data;
	}
}

public class ActivityDeclareWarExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDeclareWarCheckData = ActivityDeclareWarCheckDataHandler.parseActivityDeclareWarCheckData(t_json);
		GameData.singleTon().hasWarToDeclare = false;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityDeclareWarExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDeclareWarExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityDeclareWarExecuteData parseActivityDeclareWarExecuteData (JSONObject pJson)
	{
		ActivityDeclareWarExecuteData t_data;
		t_data = new ActivityDeclareWarExecuteData();
		t_data.state = pJson.getInt("state");
		t_data.timeLeftForNext = pJson.getLong("nextBeginTime");
		if(t_data.state == 1102 || t_data.state == 1103)
		{
			t_data.timeLeftForCurrent = pJson.getLong("currentEndTime");
		}
		return t_data;
	}
}

public class ActivityDemandCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDemandCheckData = parseActivityDemandCheckData(t_json);
		if(GameData.singleTon ().activityDemandCheckData.isInProcess)
		{
			GameData.singleTon().activityDemandResultData = ActivityDemandResultDataHandler.parseActivityDemandResultData (t_json);
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityDemandCheckData parseActivityDemandCheckData (JSONObject pJson)
	{
		return new ActivityDemandCheckData(){
			isInProcess = pJson.getInt("type") == 1,
			timesLeft = pJson.getInt("askTimes"),
			nextVipLevel = pJson.getInt("nextLevel"),
			nextTotalTimes = pJson.getInt("nextTimes")
		};
	}

	public static void requestActivityDemandCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDemandCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}
}

public class ActivityDemandExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDemandExecuteData = parseActivityDemandExecuteData(t_json);
		if (GameData.singleTon ().activityDemandCheckData != null) {
			GameData.singleTon().activityDemandCheckData.timesLeft = GameData.singleTon ().activityDemandExecuteData.timesLeft;
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityDemandExecuteData parseActivityDemandExecuteData (JSONObject pJson)
	{
		return new ActivityDemandExecuteData(){
			timesLeft = pJson.getInt("askTimes"),
			freeTimesLeft = pJson.getInt("free_times"),
			goldCost = pJson.getInt("cost"),
			bingoNumber = pJson.getInt("win"),
			multiple = pJson.getInt("gifts"),
			gainedContribution = pJson.getInt("rewards")
		};
	}

	public static void requestActivityDemandExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDemandExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}
}

public class ActivityDemandResultDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityDemandResultData = parseActivityDemandResultData(t_json);
		if (GameData.singleTon ().activityDemandCheckData != null) {
			GameData.singleTon().activityDemandCheckData.timesLeft = GameData.singleTon ().activityDemandResultData.timesLeft;
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityDemandResultData parseActivityDemandResultData (JSONObject pJson)
	{
		return new ActivityDemandResultData(){
			timesLeft = pJson.getInt("askTimes"),
			freeTimesLeft = pJson.getInt("free_times"),
			goldCost = pJson.getInt("cost"),
			bingoNumber = pJson.getInt("win"),
			multiple = pJson.getInt("gifts"),
			gainedContribution = pJson.getInt("rewards")
		};
	}

	public static void requestActivityDemandResultData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityDemandResultData);
		GameData.singleTon ().sendJSON (t_j);
	}
}

public class ActivityExamAnswerAllDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon ().activityExamAnswerAllData = new ActivityExamAnswerAllData();
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityExamAnswerDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityExamAnswerData = ActivityExamDataParser.parseActivityExamAnswerData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityExamCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon ().activityExamCheckData = new ActivityExamCheckData();
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityExamCheckQuestionDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityExamCheckQuestionData = ActivityExamDataParser.parseActivityExamCheckQuestionData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityExamGetRewardDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		GameData.singleTon ().activityExamGetRewardData = new ActivityExamGetRewardData();
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityExamResultDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityExamResultData = ActivityExamDataParser.parseActivityExamResultData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityExamShowRewardDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityExamShowRewardData = ActivityExamDataParser.parseActivityExamShowRewardData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}
}

public class ActivityGoldTreeCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityGoldTreeCheckData = parseActivityGoldTreeCheckData(t_json);
		GameData.singleTon ().hasShakeTime = GameData.singleTon ().activityGoldTreeCheckData.dayLeft > 0 && ActivityGoldTreeCheckData.hasAvailable ();
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityGoldTreeCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityGoldTreeCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityGoldTreeCheckData parseActivityGoldTreeCheckData (JSONObject pJson)
	{
		return new ActivityGoldTreeCheckData(){
			dayLeft = pJson.getInt("day"),
			currentCount = pJson.getInt("curCount"),
			totalCount = pJson.getInt("count"),
			cost = pJson.getInt("cost"),
			currentGold = pJson.getInt("golden")
		};
	}
}

public class ActivityGoldTreeExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityGoldTreeCheckData = ActivityGoldTreeCheckDataHandler.parseActivityGoldTreeCheckData (t_json);
		GameData.singleTon ().activityGoldTreeExecuteData = parseActivityGoldTreeExecuteData(t_json);
		GameData.singleTon ().hasShakeTime = GameData.singleTon ().activityGoldTreeCheckData.dayLeft > 0 && ActivityGoldTreeCheckData.hasAvailable ();
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon ().currentActivityMgr.showNotificationSigns();
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestActivityGoldTreeExecuteData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityGoldTreeExecuteData);
		GameData.singleTon ().sendJSON (t_j);
	}

	public static ActivityGoldTreeExecuteData parseActivityGoldTreeExecuteData (JSONObject pJson)
	{
		return new ActivityGoldTreeExecuteData(){
			rewardGold = pJson.getInt ("reward")
		};
	}
}

public class ActivityMarryCheckDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon ().activityMarryCheckData = parseActivityMarryCheckData(t_json);
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityMarryCheckData parseActivityMarryCheckData (JSONObject pJson)
	{
		return new ActivityMarryCheckData(){
			times = pJson.getInt("times"),
			nextVIP = pJson.getInt("nextLevel"),
			nextVipTimes = pJson.getInt("nextTimes"),
			doubleCost = pJson.getInt("doubledcost"),
			allCost = pJson.getInt("killcost")
		};
	}

	public static void requestActivityMarryCheckData()
	{
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityMarryCheckData);
		GameData.singleTon ().sendJSON (t_j);
	}
}

public class ActivityMarryExecuteDataHandler : BaseHandler
{
	public override void handleJson (int tCmd, string tJsonData)
	{
		JSONObject t_json;
		
		t_json = new JSONObject ();
		t_json.ParseJson (tJsonData);
		GameData.singleTon().activityMarryExecuteData = parseActivityMarryExecuteData(t_json);
		if(GameData.singleTon().activityMarryCheckData != null)
		{
			GameData.singleTon ().activityMarryCheckData.times = GameData.singleTon().activityMarryExecuteData.times;
		}
		GameData.singleTon().callEvent(tCmd);
	}

	public static ActivityMarryExecuteData parseActivityMarryExecuteData (JSONObject pJson)
	{
		ActivityMarryExecuteData t_data;
		t_data = new ActivityMarryExecuteData();
		t_data.times = pJson.getInt ("times");
		t_data.isRight = pJson.getInt ("result") == 1;
		t_data.gainedSP = pJson.getInt ("addPoint");
		JSONObject t_hint = pJson.GetField("cosumeIds", JSONObject.Type.NULL);
		t_data.consumedSkillIndexes = new List<long>();
		for (int i = 0; i < t_hint.list.Count; i++) {
			JSONObject t_u = (JSONObject)t_hint.list [i];
			t_data.consumedSkillIndexes.Add(t_u.getLong());
		}
		return t_data;
	}

	public static void requestActivityMarryExecuteData(List<long> pIndexes, bool pIsDouble, bool pIsAllTaken)
	{
		JSONObject t_ids;
		t_ids = new JSONObject (JSONObject.Type.ARRAY);
		for (int i = 0; i < pIndexes.Count; i++) {
			t_ids.Add (new JSONObject(pIndexes[i]));
		}
		JSONObject t_j;
		t_j = new JSONObject ();
		t_j.AddField ("cmd", CommandName.ActivityMarryExecuteData);
		t_j.AddField ("ids", t_ids);
		t_j.AddField ("doubled", pIsDouble ? 1 : 0);
		t_j.AddField ("kill", pIsAllTaken ? 1 : 0);
		GameData.singleTon ().sendJSON (t_j);
	}
}
