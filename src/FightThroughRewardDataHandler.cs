/*
 * Empties battleRewards before raising the command's event, so listeners start from an empty
 * reward list. The static request sends only the command.
 */
using UnityEngine;

public class FightThroughRewardDataHandler : BaseHandler
{
	public FightThroughRewardDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().battleRewards.Clear();
		GameData.singleTon().callEvent(tCmd);
	}

	public static void requestFightThroughRewardData()
	{
		JSONObject json = new JSONObject();
		json.AddField("cmd", CommandName.fightThroughRewardData);
		GameData.singleTon().sendJSON(json);
	}
}
