/// <summary>
/// Parses the payload with CommonDataParser.parseCheckPlayerData into GameData.checkPlayerData,
/// then raises the event for tCmd.
/// </summary>
public class CheckPlayerDataHandler : BaseHandler
{
    public CheckPlayerDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);
     
        GameData.singleTon().checkPlayerData = CommonDataParser.parseCheckPlayerData(jsonObject);
        
        GameData.singleTon().callEvent(tCmd);
    }
}
