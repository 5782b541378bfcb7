/// <summary>
/// 角色的体型
/// </summary>
public enum CharacterBodyType 
{
	/// <summary>
	/// Values run from 0 to 4 in declaration order, with T01M as the zero default.
	/// </summary>
	T01M		=	0	,
	T01F		=	1	,
	T02			=	2	,
	T03			=	3	,
	T04			=	4	,
};
