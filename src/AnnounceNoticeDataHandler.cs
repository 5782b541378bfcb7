/*
 * Parses the announcement notice reply with AnnounceDataParser, stores the result in shared game
 * data, then fires the command's event.
 */
using UnityEngine;

public class AnnounceNoticeDataHandler : BaseHandler
{
	public AnnounceNoticeDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().announceNoticeData = AnnounceDataParser.parseAnnounceNoticeData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
