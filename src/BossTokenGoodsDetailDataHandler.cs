/// <summary>
/// Parses the payload with BossDataParser.parseBossTokenGoodsDetailData into
/// GameData.bossTokenGoodsDetailData, then raises the event for tCmd for listeners.
/// </summary>
public class BossTokenGoodsDetailDataHandler : BaseHandler {
    public BossTokenGoodsDetailDataHandler() {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

		GameData.singleTon().bossTokenGoodsDetailData = BossDataParser.parseBossTokenGoodsDetailData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
}
