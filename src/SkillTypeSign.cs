using UnityEngine;

public class SkillTypeSign
{
	// SkillData.skillType 的取值
	// 战斗兵法(主动)
	public const int skillTypeBattle = 1;
	// 材料兵法(被动, 加成装备属性)
	public const int skillTypeMaterial = 2;
}
