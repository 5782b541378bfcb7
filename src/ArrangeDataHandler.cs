/*
 * Parses the arrange reply with ArmyDataParser and stores it in shared game data. It refreshes
 * notification markers through the top manager when one is set, then fires the command's event.
 */
using UnityEngine;

public class ArrangeDataHandler : BaseHandler 
{
	public ArrangeDataHandler() { }
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		JSONObject jsonData = new JSONObject();
		jsonData.ParseJson(tJsonData);
		
		GameData.singleTon().arrangeData = ArmyDataParser.parseArrangeData(jsonData);
		
		if(GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		
		GameData.singleTon().callEvent(tCmd);
	}
}
