/// <summary>
/// 聊天项。
/// </summary>
public struct ChatItem
{
	
	public long senderID;
	
	public string senderName;
	
	public int vipLevel;
	
	public ChatChannel channel;
	
	public string content;
	
	/// <summary>
	/// sendTime is kept as a string, not a numeric timestamp, unlike the long start and end times
	/// in Goods.
	/// </summary>
	public string sendTime;
	
	public long receiverID;
	
	public string receiverName;
}
;
