/// <summary>
/// Skill sound categories whose values are 0 and 1, independent of the numbers in their names.
/// </summary>
public enum SkillSoundType 
{
	Skill_100001			=		0	,	// 技能 火球
	Skill_100002			=		1	,	// 技能 火海
};
