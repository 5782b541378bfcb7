/*
 * Builds and sends one mantra upgrade request. It carries the mode plus up to two arrays of
 * heroId/count objects, one from the hero dictionary and one from the soul dictionary. Each
 * dictionary key becomes "heroId" and its value "count".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MantraDataRequester
{
	public static void requestMantraUpgradeData(int pMode, Dictionary<int,int> pHeroDic, Dictionary<int,int> pHeroSoulDic)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.mantraUpgradeData);
		json.AddField("mode",pMode);
		Debugger.print("Hero count !!! ::" + pHeroDic.Keys.Count);
		JSONObject herols = new JSONObject(JSONObject.Type.ARRAY);
		foreach(int heroId in pHeroDic.Keys)
		{
			JSONObject heroJSON = new JSONObject(JSONObject.Type.OBJECT);
			heroJSON.AddField("heroId",heroId);
			heroJSON.AddField("count",pHeroDic[heroId]);
			herols.Add(heroJSON);
		}
		// Each array is attached only when its dictionary has entries, so an empty dictionary
		// leaves out "heros" or "souls" entirely instead of sending an empty array.
		if(pHeroDic.Keys.Count>0)
			json.AddField("heros",herols);
		Debugger.print("Hero Soul count !!! ::" + pHeroSoulDic.Keys.Count);
		JSONObject heroSoulls = new JSONObject(JSONObject.Type.ARRAY);
		foreach(int heroSoulId in pHeroSoulDic.Keys)
		{
			Debugger.print("HeroSoul ID ::"+heroSoulId);
			Debugger.print("HeroSoul count ::"+pHeroSoulDic[heroSoulId]);
			JSONObject heroSoul = new JSONObject(JSONObject.Type.OBJECT);
			heroSoul.AddField("heroId",heroSoulId);
			heroSoul.AddField("count",pHeroSoulDic[heroSoulId]);
			heroSoulls.Add(heroSoul);
		}
		if(pHeroSoulDic.Keys.Count>0)
			json.AddField("souls",heroSoulls);
		GameData.singleTon().sendJSON(json);
	}
}
