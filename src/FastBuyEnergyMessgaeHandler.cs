/*
 * Ignores the payload and only raises this command's event for its listeners.
 */
using UnityEngine;

public class FastBuyEnergyMessgaeHandler : BaseHandler
{
	public FastBuyEnergyMessgaeHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().callEvent(tCmd);
	}
}
