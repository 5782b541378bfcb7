/// <summary>
/// 邮件的类型
/// </summary>
public enum MailType 
{
	
	/// <summary>
	/// Values start at 1, so a default-initialised MailType is 0 and matches no member.
	/// </summary>
	arena					=		1	,
	treasureHunt			=		2	,
};
