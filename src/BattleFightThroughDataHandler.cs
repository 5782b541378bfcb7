/// <summary>
/// Raises the event for tCmd; the JSON payload is never read.
/// </summary>
public class BattleFightThroughDataHandler : BaseHandler
{
    public BattleFightThroughDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        GameData.singleTon().callEvent(tCmd);
    }
}
