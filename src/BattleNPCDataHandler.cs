/// <summary>
/// Parses the payload with BattleDataParser.parseBattleNPCData and stores it in
/// GameData.battleNPCData. Only then does it raise the event, so listeners see the new value.
/// </summary>
public class BattleNPCDataHandler : BaseHandler
{
    public BattleNPCDataHandler() 
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);
      
        GameData.singleTon().battleNPCData = BattleDataParser.parseBattleNPCData(jsonObject);
        GameData.singleTon().callEvent(tCmd);
    }
} // end of BattleNPCDataHandler class
