/// <summary>
/// Only raises the event for tCmd; the payload is ignored.
/// </summary>
public class BattleStageDataHandler : BaseHandler
{
    public BattleStageDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        GameData.singleTon().callEvent(tCmd);
    }
}
