/*
 * Sends the three mail requests (unread notify, collect one mail's items by its long "mailId", and
 * clear), each as a CommandName "cmd" object sent through GameData.singleTon().sendJSON.
 */
using UnityEngine;

public class MailDataRequester 
{

	public static void requestMailNotifyData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.mailNotifyData);
		GameData.singleTon().sendJSON(json);
	}
	public static void requestMailGetItemData(long pMailID)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.mailGetItemData);
		json.AddField("mailId",pMailID);
		GameData.singleTon().sendJSON(json);
	}
	public static void requestMailClearData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd",CommandName.mailClearData);
		GameData.singleTon().sendJSON(json);
	}
}
