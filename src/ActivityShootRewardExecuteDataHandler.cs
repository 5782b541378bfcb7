/*
 * Sends a shoot request for a chosen mode, and on reply only fires the command's event without
 * parsing or storing anything.
 */
using UnityEngine;

public class ActivityShootRewardExecuteDataHandler : BaseHandler
{
	public ActivityShootRewardExecuteDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestActivityShootRewardExecuteData(int pMode)
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivityShootRewardExecuteData);
		// pMode is sent as given under the mode key, with no range check here.
		JSONData.AddField("mode", pMode);
		Debug.Log("requestActivityShootRewardExecuteData" + JSONData.print());
		GameData.singleTon().sendJSON(JSONData);
	}
}
