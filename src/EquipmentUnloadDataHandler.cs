/*
 * Ignores the payload and only raises this command's event for its listeners.
 */
using UnityEngine;

public class EquipmentUnloadDataHandler : BaseHandler
{
	public EquipmentUnloadDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().callEvent(tCmd);
	}
}
