/// <summary>
/// 消耗道具的类型
/// </summary>
public enum ConsumeItemType 
{
	/// <summary>
	/// Contiguous values from 0 to 16; soldierRune, heroRune, masterRune and reincarnateCard share
	/// their names with HeroReincarnate fields.
	/// </summary>
	treasureKey			=	0	,
	orderCard			=	1	,
	wishCard			=	2	,
	challengeCard		=	3	,
	renameCard			=	4	,
	impartCard			=	5	,
	contributionCard	=	6	,
	heroWine			=	7	,
	loudSpeaker			=	8	,
	energyCard			=	9	,
	refineMaterial		=	10	,
	treasure			=	11	,
	gift				=	12	,
	soldierRune			=	13	,
	heroRune			=	14	,
	masterRune			=	15	,
	reincarnateCard		=	16	,
};
