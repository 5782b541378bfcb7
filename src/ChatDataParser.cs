/*
 * Turns chat JSON into chat items, chat lists and unread counts. The list parser calls
 * parseChatItem for each element in reply order, and receiver fields are read only for personal
 * messages.
 */
using UnityEngine;

public class ChatDataParser
{
    public static ChatItem parseChatItem(JSONObject pJson)
    {
        ChatItem chatItem = new ChatItem();
        chatItem.senderID = pJson.getLong("senderId");
        chatItem.senderName = pJson.getStr("senderName");
        chatItem.vipLevel = pJson.getInt("vipLevel");
        // The integer is cast straight to ChatChannel, with no range check on the value.
        chatItem.channel = (ChatChannel)pJson.getInt("chatChannel");
        chatItem.content = pJson.getStr("content");
        chatItem.sendTime = pJson.getStr("time");
        // Receiver ID and name exist only on personal messages; on other channels they keep their
        // defaults.
        if (chatItem.channel == ChatChannel.personal)
        {
            chatItem.receiverID = pJson.getLong("receiverId");
            chatItem.receiverName = pJson.getStr("receiverName");
        }

        return chatItem;
    }

    public static ChatListData parseChatListData(JSONObject pJson)
    {
        ChatListData chatListData = new ChatListData();
        chatListData.chatItems = new System.Collections.Generic.List<ChatItem>();
        JSONObject chatList = pJson.GetField("chatDataList");
        foreach (JSONObject chatItemJson in chatList.list)
        {
            ChatItem item = parseChatItem(chatItemJson);
            chatListData.chatItems.Add(item);
        }

        return chatListData;
    }

    public static ChatNotifyData parseChatNotifyData(JSONObject pJson)
    {
        ChatNotifyData chatNotify = new ChatNotifyData();
        chatNotify.newCount = pJson.getInt("notifyCount");
        return chatNotify;
    }
}
