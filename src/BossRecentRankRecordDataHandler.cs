/// <summary>
/// Parses the payload with BossDataParser.parseBossRecentRankRecordData into
/// GameData.bossRecentRankRecordData, then raises the event for tCmd for listeners.
/// </summary>
public class BossRecentRankRecordDataHandler : BaseHandler
{
    public BossRecentRankRecordDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().bossRecentRankRecordData = BossDataParser.parseBossRecentRankRecordData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
}
