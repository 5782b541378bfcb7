/*
 * Handles the visit execute reply by reparsing it with the check handler's parser into the shared
 * check data. It forces hasVisitTime to false, refreshes notification markers on the managers that
 * are set, and then fires the command's event.
 */
using UnityEngine;

public class ActivityVisitEmperorExecuteDataHandler : BaseHandler
{
	public ActivityVisitEmperorExecuteDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().activityVisitEmperorCheckData = ActivityVisitEmperorCheckDataHandler.parseActivityVisitEmperorCheckData(jsonData);
		// Unlike the check reply, this clears the flag unconditionally instead of deriving it from
		// the parsed state.
		GameData.singleTon().hasVisitTime = false;
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null)
		{
			GameData.singleTon().currentActivityMgr.showNotificationSigns();
		}
		
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestActivityVisitEmperorExecuteData()
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivityVisitEmperorExecuteData);
		GameData.singleTon().sendJSON(JSONData);
	}
	
	/// <summary>
	/// This mirrors the check parser field for field, including reading needGold only for state
	/// 1112, but it builds an ActivityVisitEmperorExecuteData.
	/// </summary>
	public static ActivityVisitEmperorExecuteData parseActivityVisitEmperorExecuteData(JSONObject pJson)
	{
		ActivityVisitEmperorExecuteData executeData = new ActivityVisitEmperorExecuteData();
		executeData.state =  pJson.getInt("state");
		executeData.currentCount = pJson.getInt("currentVisit");
		executeData.maxCount = pJson.getInt("maxVisit");
		if(executeData.state == 1112)
		{
			executeData.retrieveGold = pJson.getInt("needGold");
		}
		return executeData;
	}
}
