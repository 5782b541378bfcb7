using System.Collections.Generic;
/// <summary>
/// 技能数据
/// </summary>
public struct SkillData {
	/// <summary>
	/// 技能ID
	/// </summary>
	public int skillID;
	
	/// <summary>
	/// 技能名
	/// </summary>
	public string skillName;
	
	/// <summary>
	/// 技能描述
	/// </summary>
	public string skillDescription;
	
	/// <summary>
	/// 技能图标
	/// </summary>
	public string iconName;

	/// <summary>
	/// 技能品质
	/// </summary>
	public int quality;

	/// <summary>
	/// 技能类型
	/// </summary>
	public int skillType;
	
	/// <summary>
	/// 作用域
	/// </summary>
	public int scopeType;

	/// <summary>
	/// 逻辑类型
	/// </summary>
	public int logicType;
	
	/// <summary>
	/// 技能等级数据
	/// </summary>
	public List<SkillGradeValue> gradeValues;
};
