/*
 * Parses the arena result reply with ArenaDataParser, stores the result in shared game data, then
 * fires the command's event.
 */
using UnityEngine;

public class ArenaResultDataHandler : BaseHandler 
{
	public ArenaResultDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().arenaResultData = ArenaDataParser.parseArenaResultData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
