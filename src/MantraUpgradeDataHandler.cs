/*
 * This ignores the payload and only calls callEvent with the command id.
 */
using UnityEngine;

public class MantraUpgradeDataHandler : BaseHandler
{
	public MantraUpgradeDataHandler()
	{
	}
	
	public override void handleJson(int tCmd, string tJsonData)
	{
		GameData.singleTon().callEvent(tCmd);
	}
}
