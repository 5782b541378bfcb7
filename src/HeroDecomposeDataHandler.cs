/*
 * Parses the decompose reply and raises the command's event for its listeners.
 */
using UnityEngine;

public class HeroDecomposeDataHandler : BaseHandler
{
	public HeroDecomposeDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().callEvent(tCmd);
	}
}
