/// <summary>
/// 任务显示类型
/// </summary>
public enum TaskShowType 
{
	/// <summary>
	/// defaultType is 0, so an unset showType in TaskData reads as defaultType.
	/// </summary>
	defaultType		=	0	,
	stageTask		=	1	,
	starTask		=	2	,
	dataTask		=	4	,
	dailyTask		=	5	,
};
