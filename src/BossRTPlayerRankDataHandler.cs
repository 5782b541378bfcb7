/// <summary>
/// Parses the payload with BossDataParser.parseBossRTPlayerRankData into
/// GameData.bossRTPlayerRankData, then raises the event for tCmd.
/// </summary>
public class BossRTPlayerRankDataHandler : BaseHandler
{
    public BossRTPlayerRankDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().bossRTPlayerRankData = BossDataParser.parseBossRTPlayerRankData(jsonObject);		
        GameData.singleTon().callEvent(tCmd);
    }
}
