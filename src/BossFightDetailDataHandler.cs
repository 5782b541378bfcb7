/// <summary>
/// Parses the payload with BossDataParser.parseBossFightDetailData into
/// GameData.bossFightDetailData, then raises the event for tCmd for listeners.
/// </summary>
public class BossFightDetailDataHandler : BaseHandler
{
    public BossFightDetailDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().bossFightDetailData = BossDataParser.parseBossFightDetailData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
}
