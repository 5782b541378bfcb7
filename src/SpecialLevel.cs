/// <summary>
/// 功能开启的特殊等级
/// </summary>
public enum SpecialLevel 
{
	/// <summary>
	/// The values are not in order: demand at 10 is listed after heroReincarnate at 25.
	/// </summary>
	equipmentEnhance		=	4	,
	skillUpgrade			=	7	,
	heroTrain				=	8	,
	heroReincarnate			=	25	,
	demand					=	10	,
};
