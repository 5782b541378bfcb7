/// <summary>
/// Raises the event for tCmd; the JSON payload is never parsed.
/// </summary>
public class CDKeyDataHandler : BaseHandler
{
    public CDKeyDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        GameData.singleTon().callEvent(tCmd);
    }
}
