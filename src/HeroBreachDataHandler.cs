/*
 * Parses the breach reply into GameData.heroBreachData, then raises the command's event for
 * listeners that read the stored result.
 */
using UnityEngine;

public class HeroBreachDataHandler : BaseHandler
{
	public HeroBreachDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroBreachData = HeroDataParser.parseHeroBreachData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
