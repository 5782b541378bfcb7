/*
 * Ignores the reply content, stores a fresh WorshipGodData in shared game data, then fires the
 * command's event.
 */
using UnityEngine;

public class WorshipGodDataHandler : BaseHandler 
{
	public override void handleJson(int tCmd, string tJsonData)
	{
		GameData.singleTon().worshipGodData = new WorshipGodData();
		
		GameData.singleTon().callEvent(tCmd);
	}
}
