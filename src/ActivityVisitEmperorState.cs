/// <summary>
/// 拜访君主活动的状态
/// </summary>
public enum ActivityVisitEmperorState 
{
	/// <summary>
	/// Values run from 1111 to 1116 with no zero member, so an unset field names no state.
	/// </summary>
	Done			=	1111	,
	Broken			=	1112	,
	Available		=	1113	,
	RetrieveFailed	=	1114	,
	Illegal			=	1115	,
	Succeed			=	1116	,
};
