/*
 * Parses the system announcement reply but stores nothing from it, then fires the command's event.
 */
using UnityEngine;

public class AnnounceSystemDataHandler : BaseHandler
{
	public AnnounceSystemDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
