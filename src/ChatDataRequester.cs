/*
 * Builds and sends chat requests through GameData's sender. Sending a message includes the
 * receiver only for personal chat.
 */
using UnityEngine;

public class ChatDataRequester
{
    public static void requestChatListData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.chatListData);
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// pReceiverID defaults to -1 and is sent only on the personal channel, so callers must pass a
    /// real ID when sending personal messages.
    /// </summary>
    public static void requestChatSendData(ChatChannel pChannel, string pContent, long pReceiverID = -1)
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.chatSendData);
        json.AddField("chatChannel", (int)pChannel);
        json.AddField("content", pContent);
        // Other channels omit "receiverId" entirely, so the default -1 never reaches the server.
        if (pChannel == ChatChannel.personal)
        {
            json.AddField("receiverId", pReceiverID);
        }
        GameData.singleTon().sendJSON(json);
    }

    public static void requestChatNotifyData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.chatNotifyData);
        GameData.singleTon().sendJSON(json);
    }
}
