/*
 * Parses the recruit reply into GameData.heroRecruitExcuteData, then raises the command's event
 * for listeners that read the stored result.
 */
using UnityEngine;

public class HeroRecruitExcuteDataHandler : BaseHandler
{
	public HeroRecruitExcuteDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroRecruitExcuteData = HeroDataParser.parseHeroRecruitExcuteData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
