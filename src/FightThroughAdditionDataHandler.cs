/*
 * Pairs a reply handler that only raises the command's event with a static request that sends the
 * chosen option in the select field.
 */
using UnityEngine;

public class FightThroughAdditionDataHandler : BaseHandler
{
	public FightThroughAdditionDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestFightThroughAdditionData(int pSelection)
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd", CommandName.fightThroughAdditionData);
		json.AddField("select", pSelection);
		GameData.singleTon().sendJSON(json);
	}
}
