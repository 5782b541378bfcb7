/*
 * Sends hero requests to the server. Each static method builds a JSON object with a CommandName
 * "cmd" and the given arguments, then passes it to GameData.singleTon().sendJSON. Most requests
 * name a hero by its int "heroId"; the decompose and both reincarnate requests send a long "pkid"
 * instead. The keys line up with those HeroDataParser reads from the replies.
 */
using UnityEngine;

public class HeroDataRequester
{
	public static void requestHeroAddData(int pHeroID)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroAddData);
		json.AddField("heroId",pHeroID);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// pOrder is sent as "order", the same key parseHeroAddData reads into HeroAddData.order.
	/// </summary>
	public static void requestHeroChangeData(int pHeroID, int pOrder)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroChangeData);
		json.AddField("heroId",pHeroID);
		json.AddField("order",pOrder);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// pOperation is sent unchanged under the key "operate".
	/// </summary>
	public static void requestHeroTrainProcessData(int pHeroID,int pOperation)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroTrainProcessData);
		json.AddField("heroId",pHeroID);
		json.AddField("operate", pOperation);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// pMode is sent as "mode" and pAdvanced as "strengthen", both as plain ints.
	/// </summary>
	public static void requestHeroTrainResultData(int pHeroID, int pMode, int pAdvanced)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroTrainResultData);
		json.AddField("heroId",pHeroID);
		json.AddField("mode",pMode);
		json.AddField("strengthen",pAdvanced);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// pIsAdvanced is an int sent under "mode", so callers pass a number rather than a bool.
	/// </summary>
	public static void requestHeroImpartProcessData(int pSrcHeroID, int pTgtHeroID, int pIsAdvanced)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroImpartProcessData);
		json.AddField("srcHeroId",pSrcHeroID);
		json.AddField("tarHeroId",pTgtHeroID);
		json.AddField("mode",pIsAdvanced);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// Unlike the process request, this one sends no mode, only the two hero ids.
	/// </summary>
	public static void requestHeroImpartResultData(int pSrcHeroID, int pTgtHeroID)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroImpartResultData);
		json.AddField("srcHeroId",pSrcHeroID);
		json.AddField("tarHeroId",pTgtHeroID);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// Only the mode is sent; parseHeroRecruitExcuteData reads "count" from the reply only when its
	/// "type" is 1.
	/// </summary>
	public static void requestHeroRecruitExcuteData(int pMode)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroRecruitExcuteData);
		json.AddField("mode",pMode);
		GameData.singleTon().sendJSON(json);
	}
	
	public static void requestHeroRecruiteStateData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroRecruitStateData);
		GameData.singleTon().sendJSON(json);
	}
	
	public static void requestHeroComposeData(int pHeroID)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroComposeData);
		json.AddField("heroId",pHeroID);
		GameData.singleTon().sendJSON(json);
	}
	
	public static void requestHeroBreachData(int pHeroID)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroBreachData);
		json.AddField("heroId",pHeroID);
		GameData.singleTon().sendJSON(json);
	}
	
	/// <summary>
	/// Identifies the hero by its long index under "pkid" rather than by a hero id.
	/// </summary>
	public static void requestHeroDecomposeData(long pHeroIndex)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroDecomposeData);
		json.AddField("pkid",pHeroIndex);
		GameData.singleTon().sendJSON(json);
	}

	public static void requestHeroReincarnateCheckData(long pHeroIndex)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroReincarnateCheckData);
		json.AddField("pkid",pHeroIndex);
		GameData.singleTon().sendJSON(json);
	}

	public static void requestHeroReincarnateExcuteData(long pHeroIndex)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.heroReincarnateExcuteData);
		json.AddField("pkid",pHeroIndex);
		GameData.singleTon().sendJSON(json);
	}
}
