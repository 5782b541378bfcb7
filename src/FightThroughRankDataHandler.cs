/*
 * Requests the fight-through ranking for a given number of players, parses the reply into
 * GameData.fightThroughRankData and raises the command's event. Each rankingDataList entry becomes
 * one FightThroughRankPlayer, kept in the order the reply lists them. The JSON keys differ from
 * the model names: rankingDays feeds daysInRank, wave feeds maxWave and food feeds maxFood.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightThroughRankDataHandler : BaseHandler
{
	public FightThroughRankDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().fightThroughRankData = parseFightThroughRankData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestFightThroughRankData(int pNumber)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd", CommandName.fightThroughRankData);
		// pNumber goes out as personNumber; the value stored after parsing is the personNumber
		// field of the reply, not this argument.
		json.AddField("personNumber", pNumber);
		GameData.singleTon().sendJSON(json);
	}
	
	public static FightThroughRankPlayer parseFightThroughRankPlayer(JSONObject pJson)
	{
		return new FightThroughRankPlayer()
		{
			rank = pJson.getInt("ranking"),
			playerID = pJson.getLong("roleId"),
			nickName = pJson.getStr("nickname"),
			prestigeLevel = pJson.getInt("prestigeLevel"),
			daysInRank = pJson.getInt("rankingDays"),
			maxWave = pJson.getInt("wave"),
			maxFood = pJson.getInt("food")
		};
	}
	
	public static FightThroughRankData parseFightThroughRankData(JSONObject pJson)
	{
		FightThroughRankData data = new FightThroughRankData();
		// The list is rebuilt on every reply, so earlier ranking data is replaced and not merged.
		data.personNumber = pJson.getInt("personNumber");
		data.rankPlayers = new List<FightThroughRankPlayer>();
		JSONObject jsonRankDataList = pJson.GetField("rankingDataList",JSONObject.Type.NULL);
		foreach(JSONObject json in jsonRankDataList.list)
		{
			data.rankPlayers.Add(parseFightThroughRankPlayer(json));
		}
		return data;
	}
}
