/*
 * On the sign-in execute reply, clears the stored sign-in check data without reading the reply,
 * then fires the command's event.
 */
using UnityEngine;

public class ActivitySignInExecuteDataHandler : BaseHandler
{
	public ActivitySignInExecuteDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		GameData.singleTon().activitySignInCheckData = null;
		
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestActivitySignInExecuteData()
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivitySignInExecuteData);
		GameData.singleTon().sendJSON(JSONData);
	}
}
