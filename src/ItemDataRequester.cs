/*
 * Sends item and shop requests through GameData.singleTon().sendJSON, each as a JSON object with a
 * CommandName "cmd" and any arguments.
 */
using UnityEngine;

public class  ItemDataRequester 
{
	public static void requestItemUseData(long pItemIndex)
	{
		// Logs the command name as a warning each time an item-use request is sent.
		Debug.LogWarning(":::"+CommandName.itemUseData);
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.itemUseData);
		json.AddField("pkid",pItemIndex);
		GameData.singleTon().sendJSON(json);
	}
	public static void requestItemGoodsData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.itemGoodsData);
		GameData.singleTon().sendJSON(json);
	}
	
	public static void requestGiftGoodsData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.giftGoodsData);
		GameData.singleTon().sendJSON(json);
	}
	
	public static void requestVipGoodsData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.vipGoodsData);
		GameData.singleTon().sendJSON(json);
	}
	
	public static void requestBuyGoodsData(int pGoodsID, int pCount)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.buyGoodsData);
		json.AddField("merchandiseId",pGoodsID);
		json.AddField("buyCount",pCount);
		// Stores the goods id on GameData before sending, because the reply as parsed by
		// parseBuyGoodsData carries only the remaining gold, not the id.
		GameData.singleTon().buyGoodsId = pGoodsID;
		GameData.singleTon().sendJSON(json);
	}
}
