/*
 * Keeps the raw reply string, unparsed, in GuideUpdateJsonStr and then raises the command's event.
 */
using UnityEngine;

public class GuideUpdateHandler : BaseHandler
{
	public GuideUpdateHandler()
	{
		
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().GuideUpdateJsonStr=tJsonData;
		GameData.singleTon().callEvent(tCmd);
	}
}
