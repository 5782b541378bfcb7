/*
 * Parses the arena list reply with ArenaDataParser, stores the result in shared game data, then
 * fires the command's event.
 */
using UnityEngine;

public class ArenaListDataHandler : BaseHandler 
{
	public ArenaListDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().arenaListData = ArenaDataParser.parseArenaListData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
