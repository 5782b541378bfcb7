/// <summary>
/// 任务条件类型
/// </summary>
public enum TaskType 
{
	/// <summary>
	/// Explicit values with gaps at 3 and 8; the one-off conditions run from 0 to 16 and the daily
	/// ones from 17 to 36, so any member valued 17 or more is a daily type.
	/// </summary>
	defaultType					=	0	,
	passStage					=	1	,
	obtainStar					=	2	,
	playerLevel					=	4	,
	arena						=	5	,
	treasureHunt				=	6	,
	fightThrough				=	7	,
	recruit						=	9	,
	equipmentEnhance			=	10	,
	skillUpgrade				=	11	,
	heroTrain					=	12	,
	obtainGreenEquipment		=	13	,
	obtainBlueEquipment			=	14	,
	obtainPurpleHero			=	15	,
	obtainPurpleSkill			=	16	,
	/// <summary>
	/// From here every member is a daily variant, numbered 17 to 36 without gaps; several mirror an
	/// earlier one-off condition, such as arena at 5 and dailyArena at 20.
	/// </summary>
	dailyStageBatle				=	17	,
	dailyTreasureHunt			=	18	,
	dailyFightThrough			=	19	,
	dailyArena					=	20	,
	dailyRecruitGreen			=	21	,
	dailyRecruitBlue			=	22	,
	dailyRecruitPurple			=	23	,
	dailyRecruitAll				=	24	,
	dailyHeroTrain				=	25	,
	dailyEquipmentEnhance		=	26	,
	dailyBossBattle				=	27	,
	dailyVipLevel				=	28	,
	dailyLogin					=	29	,
	dailyDeclareWar				=	30	,
	dailyCook					=	31	,
	dailyGreenEquipment			=	32	,
	dailyBlueEquipment			=	33	,
	dailyPurpleSkill			=	34	,
	dailyPurpleHero				=	35	,
	dailyUpgradeSkill			=	36	,
};
