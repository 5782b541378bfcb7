/// <summary>
/// 讲话者类型
/// </summary>
public enum Speaker 
{
	/// <summary>
	/// Hero is 0, so a default Speaker value reads as Hero.
	/// </summary>
	Hero				=		0	,
	Enemy				=		1	
}
