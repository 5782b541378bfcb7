/*
 * Parses the server's shoot-reward check reply into a data object and stores it in shared game
 * data. It sets the shared hasShootTime flag from that data, refreshes notification markers on
 * whichever managers are set, and then fires the command's event.
 * requestActivityShootRewardCheckData sends the request that produces this reply. The static
 * parsers turn modeData entries into ShootMode objects and viewData entries into ShootReward
 * objects grouped by mode.
 */
using UnityEngine;

public class ActivityShootRewardCheckDataHandler : BaseHandler
{
	public ActivityShootRewardCheckDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().activityShootRewardCheckData = parseActivityShootRewardCheckData(jsonData);
		// The flag is computed after the new data is stored, so it follows this reply and is true
		// only when openState was 1 and hasAvailable also passes.
		GameData.singleTon().hasShootTime = GameData.singleTon().activityShootRewardCheckData.isOpen && ActivityShootRewardCheckData.hasAvailable();

		// Each manager may be unset, so the null checks skip refreshing markers on any manager
		// that is null.
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon().currentActivityMgr.showNotificationSigns();
		}
		
		// The event fires last, so listeners read the already updated data and flag.
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestActivityShootRewardCheckData()
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivityShootRewardCheckData);
		GameData.singleTon().sendJSON(JSONData);
	}
	
	public static ShootMode parseShootMode(JSONObject pJson)
	{
		// The wire key costCount fills costValue, so the JSON and object names differ here.
		return new ShootMode()
		{
			mode = pJson.getInt("mode"),
			costType = pJson.getInt("costType"),
			costValue = pJson.getInt("costCount"),
			leftCount = pJson.getInt("leftCount")
		};
	}
	
	public static ShootReward parseShootReward(JSONObject pJson)
	{
		return new ShootReward()
		{
			mode = pJson.getInt("mode"),
			atlasID = pJson.getStr("atlas"),
			icon = pJson.getStr("icon"),
			index = pJson.getInt("index")
		};
	}
	
	public static ActivityShootRewardCheckData parseActivityShootRewardCheckData(JSONObject pJson)
	{
		ActivityShootRewardCheckData shootRewardData = new ActivityShootRewardCheckData();
		shootRewardData.modes = new System.Collections.Generic.List<ShootMode>();
		JSONObject dataJson = pJson.GetField("modeData");
		// Modes are appended in the order the server lists them.
		foreach(JSONObject tempJson in dataJson.list)
		{
			shootRewardData.modes.Add(parseShootMode(tempJson));
		}
		shootRewardData.endTime = pJson.getLong("endTime");
		// Only an openState of exactly 1 counts as open; 0, 2 or any other value gives false.
		shootRewardData.isOpen = pJson.getInt("openState") == 1 ? true : false;
		
		shootRewardData.normalRewards = new System.Collections.Generic.List<ShootReward>();
		shootRewardData.mediumRewards = new System.Collections.Generic.List<ShootReward>();
		shootRewardData.highRewards = new System.Collections.Generic.List<ShootReward>();
		
		JSONObject rewardJson = pJson.GetField("viewData");
		foreach(JSONObject tempJson in rewardJson.list)
		{
			ShootReward reward = parseShootReward(tempJson);
			// Rewards are grouped by mode: 1 is normal, 2 is medium and 3 is high, and any other
			// mode is dropped. For example, entries with modes 1, 3 and 4 yield one normal reward,
			// one high reward and nothing for the third entry.
			if(reward.mode == 1)
			{
				shootRewardData.normalRewards.Add(reward);
			}
			else if(reward.mode == 2)
			{
				shootRewardData.mediumRewards.Add(reward);
			}
			else if(reward.mode == 3)
			{
				shootRewardData.highRewards.Add(reward);
			}
		}
		
		return shootRewardData;
	}
}
