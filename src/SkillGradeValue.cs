/// <summary>
/// 技能等级数据
/// </summary>
public struct SkillGradeValue {
	/// <summary>
	/// 技能等级
	/// </summary>
	public int grade;
	
	/// <summary>
	/// 技能效果
	/// </summary>
	public float initialForce;
	
	/// <summary>
	/// 技能发动概率
	/// </summary>
	public float initialChance;

	/// <summary>
	/// 技能升级消耗技能点
	/// </summary>
	public int upgradeNeedSP;
	
	/// <summary>
	/// 技能回收所得技能点
	/// </summary>
	public int recycleSP;
};
