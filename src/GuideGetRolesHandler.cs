/*
 * Stores the reply's heros array in GameData.roles as its raw list of JSON elements.
 */
using UnityEngine;

public class GuideGetRolesHandler : BaseHandler
{
	public GuideGetRolesHandler() 
	{
	}
	
	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject myJSONObject = new JSONObject();
		myJSONObject.ParseJson(tJsonData);
		GameData.singleTon().roles = myJSONObject.GetField ("heros", JSONObject.Type.NULL).list;
	}
}
