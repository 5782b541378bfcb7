/// <summary>
/// Parses the payload with BattleDataParser.parseBattlePlayerData and stores it in
/// GameData.battlePlayerData. Only then does it raise the event, so listeners see the new value.
/// </summary>
public class BattlePlayerDataHandler : BaseHandler
{
    public BattlePlayerDataHandler() 
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);
      
        GameData.singleTon().battlePlayerData = BattleDataParser.parseBattlePlayerData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
} // end of BattlePlayerDataHandler class
