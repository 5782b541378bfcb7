/*
 * Handles the retrieve reply by reparsing it with the check handler's parser into the shared check
 * data, then fires the command's event. Unlike the check and execute handlers, it neither updates
 * hasVisitTime nor refreshes notification markers.
 */
using UnityEngine;

public class ActivityVisitEmperorRetrieveDataHandler : BaseHandler
{
	public ActivityVisitEmperorRetrieveDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().activityVisitEmperorCheckData = ActivityVisitEmperorCheckDataHandler.parseActivityVisitEmperorCheckData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
	
	public static void requestActivityVisitEmperorRetrieveData()
	{
		JSONObject JSONData = new JSONObject();
		JSONData.AddField("cmd", CommandName.ActivityVisitEmperorRetrieveData);
		GameData.singleTon().sendJSON(JSONData);
	}
	
	/// <summary>
	/// Same mapping as the check parser, with needGold read only for state 1112, but it returns an
	/// ActivityVisitEmperorRetrieveData.
	/// </summary>
	public static ActivityVisitEmperorRetrieveData parseActivityVisitEmperorRetrieveData(JSONObject pJson)
	{
		ActivityVisitEmperorRetrieveData retrieveVisitData = new ActivityVisitEmperorRetrieveData();
		retrieveVisitData.state =  pJson.getInt("state");
		retrieveVisitData.currentCount = pJson.getInt("currentVisit");
		retrieveVisitData.maxCount = pJson.getInt("maxVisit");
		if(retrieveVisitData.state == 1112)
		{
			retrieveVisitData.retrieveGold = pJson.getInt("needGold");
		}
		return retrieveVisitData;
	}
}
