/*
 * Any heartbeat reply sets isConnected to true; the payload is not read.
 */
using UnityEngine;

public class HeartBeatDataHandler : BaseHandler
{
	public HeartBeatDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().isConnected = true;
	}
}
