/// <summary>
/// Parses fight-through battle detail into GameData.battleStageDetailData and sets isInGame and
/// isFightingThrough. It then raises the battleStageDetailData event instead of tCmd; no scene is
/// loaded here.
/// </summary>
public class BattleFightThroughDetialDataHandler : BaseHandler
{
    public BattleFightThroughDetialDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

		GameData.singleTon().battleStageDetailData = BattleDataParser.parseBattleFightThroughDetialData(jsonObject);
		GameData.singleTon().isInGame = true;
		GameData.singleTon().isFightingThrough = true;
		GameData.singleTon().callEvent(CommandName.battleStageDetailData);
    }
}
