/// <summary>
/// Parses the payload with BossDataParser.parseBossCheckData into GameData.bossCheckData, then
/// raises the event for tCmd so listeners can read it.
/// </summary>
public class BossCheckDataHandler : BaseHandler
{
    public BossCheckDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().bossCheckData = BossDataParser.parseBossCheckData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
}
