/// <summary>
/// 功能开启的特殊关卡
/// </summary>
public enum SpecialStageType 
{
	/// <summary>
	/// Values are explicit and non-contiguous; none is 0, so a default-initialised field names no
	/// member.
	/// </summary>
	Arena				=	208		,
	TreasureHunt		=	412		,
	FightThrough		=	612		,
	Crusade				=	812		,
	Advanture			=	1312	,
};
