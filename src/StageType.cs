/// <summary>
/// 关卡的类型
/// </summary>
public enum StageType 
{
	/// <summary>
	/// Values start at 1, so a default StageType in Stage is 0 and names no type.
	/// </summary>
	normal		=	1	,
	elite		=	2	,
	boss		=	3	,
};
