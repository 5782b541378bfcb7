/*
 * Parses the check-god reply with ArenaDataParser, stores the result in shared game data, then
 * fires the command's event.
 */
using UnityEngine;

public class CheckGodDataHandler : BaseHandler 
{
	public CheckGodDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().checkGodData = ArenaDataParser.parseCheckGodData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
