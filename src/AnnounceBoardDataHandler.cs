/*
 * Parses the announcement board reply with AnnounceDataParser, stores the result in shared game
 * data, then fires the command's event.
 */
using UnityEngine;

public class AnnounceBoardDataHandler : BaseHandler
{
	public AnnounceBoardDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().announceBoardData = AnnounceDataParser.parseAnnounceBoardData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
