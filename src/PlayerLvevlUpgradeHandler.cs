/*
 * Builds an UpgradeLevelData from the level-up reply's newLevel, gold, silver and heroSlot fields
 * and stores it in GameData.upgradeLevelData. It then passes the new level to the guide manager's
 * UpgradeLv.
 */
using UnityEngine;

public class PlayerLvevlUpgradeHandler : BaseHandler
{
	public PlayerLvevlUpgradeHandler()
	{
		
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		UpgradeLevelData data = new UpgradeLevelData ();
		data.Level = jsonObject.getInt ("newLevel");
		data.gold = jsonObject.getInt ("gold");
		data.silver = jsonObject.getInt ("silver");
		data.hero = jsonObject.getInt ("heroSlot");
		GameData.singleTon().upgradeLevelData = data;
		GuideMananger.Instance.UpgradeLv (data.Level);
	}
}
