/*
 * Chat items in the order the server listed them.
 */
using System.Collections.Generic;

public class ChatListData
{
    public List<ChatItem> chatItems;
}
