/*
 * Parses the impart result into GameData.heroImpartResultData, then raises the command's event for
 * listeners that read the stored result.
 */
using UnityEngine;

public class HeroImpartResultDataHandler : BaseHandler
{
	public HeroImpartResultDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroImpartResultData = HeroDataParser.parseHeroImaprtResultData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
