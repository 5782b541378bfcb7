/// <summary>
/// Parses a rank reply into GameData.bossPlayerRankData and also stores it in recentBossRankDic
/// under its rankID, so a later reply with the same rankID takes that slot. Then it raises tCmd.
/// </summary>
public class BossPlayerRankDataHandler : BaseHandler
{
    public BossPlayerRankDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().bossPlayerRankData = BossDataParser.parseBossPlayerRankData(jsonObject);
        GameData.singleTon().recentBossRankDic[GameData.singleTon().bossPlayerRankData.rankID] = GameData.singleTon().bossPlayerRankData;
        GameData.singleTon().callEvent(tCmd);
    }
}
