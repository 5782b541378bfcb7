/*
 * Ignores the payload and only raises this command's event for its listeners.
 */
using UnityEngine;

public class FastBuyContributionMessgaeHandler : BaseHandler
{
	public FastBuyContributionMessgaeHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().callEvent(tCmd);
	}
}
