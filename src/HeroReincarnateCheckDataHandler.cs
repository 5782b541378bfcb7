/*
 * Parses the reincarnate-check reply and logs the command and the JSON at error level. It then
 * stores the parsed data in heroReincarnateCheckData and raises the command's event.
 */
using UnityEngine;

public class HeroReincarnateCheckDataHandler : BaseHandler
{
	public HeroReincarnateCheckDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
        Debug.LogError("HeroReincarnateCheckDataHandler>>>>>>>>>cmd" + tCmd + "   " + jsonObject.print());
		GameData.singleTon().heroReincarnateCheckData = HeroDataParser.parseHeroReincarnateCheckData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
