/*
 * Parses the switch-seats reply with ArmyDataParser, stores the result in shared game data, then
 * fires the command's event.
 */
using UnityEngine;

public class SwitchSeatsDataHandler : BaseHandler 
{
	public SwitchSeatsDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().switchSeatsData = ArmyDataParser.parseSwitchSeatsData(jsonData);
		
		GameData.singleTon().callEvent(tCmd);
	}
}
