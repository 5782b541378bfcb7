/// <summary>
/// Parses a chat notification into GameData.chatNotifyData and sets hasNewChat when newCount is
/// positive; this handler never clears the flag. If a top manager exists, its notification signs
/// are refreshed before the event for tCmd is raised.
/// </summary>
public class ChatNotifyDataHandler : BaseHandler
{
    public ChatNotifyDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);
        GameData.singleTon().chatNotifyData = ChatDataParser.parseChatNotifyData(jsonObject);
        if (GameData.singleTon().chatNotifyData.newCount > 0) {
            GameData.singleTon().hasNewChat = true;
        }
        if (GameData.singleTon().currentTopMgr != null) {
            GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
        }
        GameData.singleTon().callEvent(tCmd);
    }
}
