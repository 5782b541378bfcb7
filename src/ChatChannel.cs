/// <summary>
/// 聊天频道
/// </summary>
public enum ChatChannel 
{
	/// <summary>
	/// Values start at 1, so an unset ChatChannel in ChatItem is 0 and matches no channel.
	/// </summary>
	system			=	1	,
	world			=	2	,
	personal		=	3	,
};
