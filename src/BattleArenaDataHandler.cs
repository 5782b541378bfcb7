/// <summary>
/// Ignores the JSON payload and raises the event for tCmd only.
/// </summary>
public class BattleArenaDataHandler : BaseHandler
{
    public BattleArenaDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        GameData.singleTon().callEvent(tCmd);
    }
}
