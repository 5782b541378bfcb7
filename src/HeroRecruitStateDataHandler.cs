/*
 * Parses the recruit state into GameData.heroRecruitStateData, then raises the command's event for
 * listeners that read the stored result.
 */
using UnityEngine;

public class HeroRecruitStateDataHandler : BaseHandler
{
	public HeroRecruitStateDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroRecruitStateData = HeroDataParser.parseHeroRecruitStateData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
