/*
 * Parses the compose reply into GameData.heroComposeData, then raises the command's event for
 * listeners that read the stored result.
 */
using UnityEngine;

public class HeroComposeDataHandler : BaseHandler
{
	public HeroComposeDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroComposeData = HeroDataParser.parseHeroComposeData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
