/*
 * Stores the reply's nickname field in GameData.RandomName, then raises the command's event so
 * that listeners can read it.
 */
using UnityEngine;

public class GuideGetRandomNameHandler : BaseHandler
{
	public GuideGetRandomNameHandler() 
	{
	}
	
	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject myJSONObject = new JSONObject();
		myJSONObject.ParseJson(tJsonData);
		GameData.singleTon().RandomName = myJSONObject.getStr("nickname");
		GameData.singleTon().callEvent(tCmd);
	}
}
