/// <summary>
/// 玩家的邮件
/// </summary>
public struct PlayerMail
{
	
	public long mailID;
	
	public int mailType;
	
	public int functionType;
	
	public string title;
	
	public string content;
	
	public bool hasItem;

	public bool hasTaken;
	
	public string receiveTime;
	
	/// <summary>
	/// itemList is a single string rather than a list, kept next to the hasItem and hasTaken flags.
	/// </summary>
	public string itemList;

};
