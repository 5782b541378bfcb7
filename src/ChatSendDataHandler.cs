/// <summary>
/// Raises the event for tCmd; the payload of the send reply is ignored.
/// </summary>
public class ChatSendDataHandler : BaseHandler
{
    public ChatSendDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        GameData.singleTon().callEvent(tCmd);
    }
}
