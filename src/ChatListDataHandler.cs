/*
 * Keeps a rolling chat history: each chat-list reply is parsed, appended to GameData.chatItems and
 * trimmed to the newest fifty items before listeners are notified.
 */
using System.Collections.Generic;

public class ChatListDataHandler : BaseHandler
{
    public ChatListDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().chatListData = ChatDataParser.parseChatListData(jsonObject);
        
        if (GameData.singleTon().chatItems == null) {
            GameData.singleTon().chatItems = new List<ChatItem>();
        }
        GameData.singleTon().chatItems.AddRange(GameData.singleTon().chatListData.chatItems);
        // Drops the oldest entries from the front. With 45 stored and 10 new, Count is 55, so 5
        // are removed and 50 remain.
        if (GameData.singleTon().chatItems.Count > 50) {
            GameData.singleTon().chatItems.RemoveRange(0, GameData.singleTon().chatItems.Count - 50);
        }
        GameData.singleTon().callEvent(tCmd);
    }
}
