/// <summary>
/// Raises the event for tCmd without reading the JSON payload.
/// </summary>
public class BattleBossDataHandler : BaseHandler
{
    public BattleBossDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        GameData.singleTon().callEvent(tCmd);
    }
}
