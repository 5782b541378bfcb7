/*
 * Requests the fight-through detail, parses the reply into GameData.fightThroughDetailData and
 * then raises the command's event. parseFightThroughDetailData first reads the fields shared by
 * every state and then only the block that belongs to the state value. State 0 reads the elite and
 * normal wave NPCs, 1 the chosen addition with the last run's wave and food, 2 the offered
 * per-attribute additions, and 3 the reward items. Any other state reads no extra block. The NPC,
 * monster, key and reward parsers are static helpers that map JSON keys onto model fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightThroughDetailDataHandler : BaseHandler
{
	public FightThroughDetailDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().fightThroughDetailData = parseFightThroughDetailData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestFightThroughDetailData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd", CommandName.fightThroughDetialData);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// Builds one wave NPC: its id, hero and monster counts, its list of monsters and, when the
	/// flag is set, its random key.
	/// </summary>
	public static WaveNPC parseWaveNPC(JSONObject pJson)
	{
		WaveNPC npc;
		npc = new WaveNPC();
		npc.npcID = pJson.getInt("npcId");
		npc.heroNumber = pJson.getInt("embattleCount");
		npc.monsterNumber = pJson.getInt("monsterCount");
		npc.monsters = new List<WaveMonster>();
		JSONObject monstersDataJson = pJson.GetField("monstersData",JSONObject.Type.NULL);
		// Each element of monstersData becomes one WaveMonster, added in array order.
		foreach(JSONObject monsterJson in monstersDataJson.list)
		{
			npc.monsters.Add(parseWaveMonster(monsterJson));
		}
		npc.hasRandomKey = pJson.getInt("hasRandomKey");
		// randomKey is parsed only when hasRandomKey is exactly 1; for any other value the field
		// is not assigned here.
		if(npc.hasRandomKey == 1)
		{
			npc.randomKey = parseRandomKey(pJson.GetField("randomKeyData",JSONObject.Type.NULL));
		}
		return npc;
	}
	
	public static WaveMonster parseWaveMonster(JSONObject pJson)
	{
		return new WaveMonster()
		{
			monsterID = pJson.getInt("heroId"),
			monsterName = pJson.getStr("monsterName"),
		};
	}
	
	public static RandomKey parseRandomKey(JSONObject pJson)
	{
		return new RandomKey()
		{
			keyName = pJson.getStr("keyName"),
			keyIcon = pJson.getStr("icon")
		};
	}
	
	public static RewardItem parseRewardItem(JSONObject pJson)
	{
		return new RewardItem()
		{
			itemID = pJson.getInt("item"),
			count = pJson.getInt("count")
		};
	}
	
	public static FightThroughDetailData parseFightThroughDetailData(JSONObject pJson)
	{
		FightThroughDetailData data = new FightThroughDetailData();
		// Only the value 1 gives true; 0 or any other number gives false.
		data.isOpen = pJson.getInt("isOpen") == 1 ? true : false;
		data.state = pJson.getInt("state");
		data.attrIncrement = new AttributeIncrement();
		data.attrIncrement.apIncrement = pJson.getInt("apAddtionPer");
		data.attrIncrement.dpIncrement = pJson.getInt("dpAddtionPer");
		data.attrIncrement.hpIncrement = pJson.getInt("hpAddtionPer");
		// The wl-prefixed key is the one that feeds mpIncrement.
		data.attrIncrement.mpIncrement = pJson.getInt("wlAddtionPer");
		data.currentWave = pJson.getInt("currentWave");
		data.maxFood = pJson.getInt("currentMaxFood");
		data.currentFood = pJson.getInt("currentFood");
		data.todayMaxWave = pJson.getInt("todayMaxWave");
		data.todayMaxFood = pJson.getInt("todayMaxFood");
		data.wavesLeftToReward = pJson.getInt("surplusWaveReward");
		data.challengeTimeLeft = pJson.getInt("leftEmigratedCount");
		// The state chooses which extra block is read; for example, state 2 fills
		// attrAddtionIncrement and leaves the NPCs, the last-run values and the rewards
		// unassigned.
		if(data.state == 0)
		{
			data.eliteNPC = parseWaveNPC(pJson.GetField("eliteNpcData",JSONObject.Type.NULL));
			data.normalNPC = parseWaveNPC(pJson.GetField("normalNpcData",JSONObject.Type.NULL));
		}
		else if(data.state == 1)
		{
			// Keys without the ap, dp, hp or wl prefix: selectAddtionPer, lastWave and lastFood.
			data.initialAddition = pJson.getInt("selectAddtionPer");
			data.lastMaxWave = pJson.getInt("lastWave");
			data.lastMaxFood = pJson.getInt("lastFood");
		}
		else if(data.state == 2)
		{
			data.attrAddtionIncrement = new AttributeIncrement();
			data.attrAddtionIncrement.apIncrement = pJson.getInt("apSelectAddtionPer");
			data.attrAddtionIncrement.dpIncrement = pJson.getInt("dpSelectAddtionPer");
			data.attrAddtionIncrement.hpIncrement = pJson.getInt("hpSelectAddtionPer");
			data.attrAddtionIncrement.mpIncrement = pJson.getInt("wlSelectAddtionPer");
		}
		else if(data.state == 3)
		{
			// Rewards sit two levels deep, under rewardData.itemData; only state 3 assigns the
			// rewards list.
			data.rewards = new List<RewardItem>();
			JSONObject rewardData = pJson.GetField("rewardData",JSONObject.Type.NULL);
			JSONObject itemData = rewardData.GetField("itemData",JSONObject.Type.NULL);
			foreach(JSONObject itemDataJson in itemData.list)
			{
				data.rewards.Add(parseRewardItem(itemDataJson));
			}
		}
		return data;
	}
}
