/*
 * Parses the sign-in check reply into counters and a reward list kept sorted by index, stores the
 * result in shared game data, and then fires the command's event. requestActivitySignInCheckData
 * sends the request that produces this reply.
 */
using UnityEngine;

public class ActivitySignInCheckDataHandler : BaseHandler
{
	public ActivitySignInCheckDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().activitySignInCheckData = parseActivitySignInCheckData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestActivitySignInCheckData()
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivitySignInCheckData);
		GameData.singleTon().sendJSON(JSONData);
	}
	
	public static SignInRewardData parseSignInRewardData(JSONObject pJson)
	{
		return new SignInRewardData()
		{
			itemID = pJson.getInt("itemId"),
			itemCount = pJson.getInt("itemCount"),
			index = pJson.getInt("index"),
			type = pJson.getInt("type"),
			iconName = pJson.getStr("icon")
		};
	}
	
	public static ActivitySignInCheckData parseActivitySignInCheckData(JSONObject pJson)
	{
		ActivitySignInCheckData signInData = new ActivitySignInCheckData();
		signInData.rewardID = pJson.getInt("rewardId");
		signInData.seriateCount = pJson.getInt("count");
		signInData.totalCount = pJson.getInt("totalCount");
		signInData.highestCount = pJson.getInt("maxCount");
		signInData.rewardCount = pJson.getInt("rewardCount");
		signInData.signInRewards = new System.Collections.Generic.List<SignInRewardData>();
		
		JSONObject dataJson = pJson.GetField("rewardDataList");
		foreach(JSONObject tempJson in dataJson.list)
		{
			SignInRewardData signInRewardData = parseSignInRewardData(tempJson);
			
			// The first reward simply starts the list.
			if(signInData.signInRewards.Count <= 0)
			{
				signInData.signInRewards.Add(signInRewardData);
			}
			else
			{
				// This is an insertion sort. tempIndex counts the entries whose index is smaller,
				// and the new reward is inserted before the first entry whose index is equal or
				// larger. For example, inserting index 2 into [1,3] leaves tempIndex at 1 and
				// gives [1,2,3]. A reward with an index equal to an existing one goes before it.
				int tempIndex = 0;
				for(int i = 0; i < signInData.signInRewards.Count; i++)
				{
					 SignInRewardData tempSignInReward = signInData.signInRewards[i];
					if(signInRewardData.index > tempSignInReward.index)
					{
						tempIndex++;
						continue;
					}
					else
					{
						signInData.signInRewards.Insert(tempIndex, signInRewardData);
						break;
					}
				}
				// After an insert, Count has grown past tempIndex, so this append runs only when
				// every existing index was smaller. For example, index 5 into [1,3] ends with
				// tempIndex 2, which equals Count.
				if(tempIndex >= signInData.signInRewards.Count)
				{
					signInData.signInRewards.Add(signInRewardData);
				}
			}
		}
		return signInData;
	}
}
