/// <summary>
/// Parses a skill upgrade reply into shared game data, deducts its consumeSP from the player's
/// skill points, applies the new skill level, then raises the event for the incoming command.
/// </summary>
public class SkillUpgradeDataHandler : BaseHandler {

	public SkillUpgradeDataHandler () : base () {
	}

	public override void handleJson (int tCmd, string tJsonData ) {

		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);

		GameData.singleTon ().skillUpgradeData = SkillDataParser.parseSkillUpgradeData (json);
		GameData.singleTon ().playerData.skillSpoint -= GameData.singleTon().skillUpgradeData.consumeSP;
		PlayerSkillData.updataPlayerSkillLevel (GameData.singleTon().skillUpgradeData.skillIndex, GameData.singleTon().skillUpgradeData.skillLevel);

		GameData.singleTon ().callEvent (tCmd);
	}
}
