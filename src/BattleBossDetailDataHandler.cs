/// <summary>
/// Parses boss battle detail into the shared GameData.battleStageDetailData field, replacing any
/// earlier detail, then raises the event for tCmd.
/// </summary>
public class BattleBossDetailDataHandler : BaseHandler
{
    public BattleBossDetailDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

		GameData.singleTon().battleStageDetailData = BattleDataParser.parseBattleBossDetailData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
}
