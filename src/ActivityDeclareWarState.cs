/// <summary>
/// 宣战活动的状态
/// </summary>
public enum ActivityDeclareWarState 
{
	/// <summary>
	/// Values 1101 to 1104 are contiguous, and a default value of 0 matches none of them.
	/// </summary>
	NotYet			=	1101	,
	Done			=	1102	,
	Available		=	1103	,
	Take			=	1104	,
};
