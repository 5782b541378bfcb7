/*
 * Parses the visit check reply into a state, current and maximum visit counts, and a gold amount
 * for one state, then stores it in shared game data. It then derives hasVisitTime, refreshes
 * notification markers on the managers that are set, and fires the command's event last.
 */
using UnityEngine;

public class ActivityVisitEmperorCheckDataHandler : BaseHandler
{
	public ActivityVisitEmperorCheckDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().activityVisitEmperorCheckData = parseActivityVisitEmperorCheckData(jsonData);
		// Every state except 1111 counts as having a visit available.
		GameData.singleTon().hasVisitTime = GameData.singleTon().activityVisitEmperorCheckData.state != 1111;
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
	
	public static void requestActivityVisitEmperorCheckData()
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivityVisitEmperorCheckData);
		GameData.singleTon().sendJSON(JSONData);
	}
	
	public static ActivityVisitEmperorCheckData parseActivityVisitEmperorCheckData(JSONObject pJson)
	{
		ActivityVisitEmperorCheckData checkData = new ActivityVisitEmperorCheckData();
		checkData.state =  pJson.getInt("state");
		checkData.currentCount = pJson.getInt("currentVisit");
		checkData.maxCount = pJson.getInt("maxVisit");
		// needGold is read only when the state is 1112. In every other state retrieveGold keeps
		// whatever value a new data object starts with.
		if(checkData.state == 1112)
		{
			checkData.retrieveGold = pJson.getInt("needGold");
		}
		return checkData;
	}
}
