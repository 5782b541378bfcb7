/// <summary>
/// 功能的开启
/// </summary>
public enum FunctionLimit 
{
	
	/// <summary>
	/// Values run from 0 to 9 without gaps, and the last five names also appear in SpecialLevel.
	/// </summary>
	arena					=	0,
	treasureHunt			=	1,
	fightThrough			=	2,
	boss					=	3,
	advanture				=	4,
	equipmentEnhance		=	5,
	skillUpgrade			=	6,
	heroTrain				=	7,
	heroReincarnate			=   8,
	demand					=	9,
};
