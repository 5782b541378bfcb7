/// <summary>
/// Parses the payload with BossDataParser.parseBossInspireData into GameData.bossInspireData, then
/// raises the event for tCmd for listeners.
/// </summary>
public class BossInspireDataHandler : BaseHandler
{
    public BossInspireDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().bossInspireData = BossDataParser.parseBossInspireData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
}
