/// <summary>
/// Stores the parsed shop data in GameData.bossTokenShopData, then calls the static
/// BossTokenShopData.sort() before raising the event, so the sort always runs ahead of the
/// listeners.
/// </summary>
public class BossTokenShopDataHandler : BaseHandler
{
    public BossTokenShopDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);
        GameData.singleTon().bossTokenShopData = BossDataParser.parseBossTokenShopData(jsonObject);
        BossTokenShopData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}
