/// <summary>
/// 一个技能类
/// </summary>
public struct PlayerSkill {

	/// <summary>
	/// 技能索引
	/// </summary>
	public long skillIndex;

	/// <summary>
	/// 技能ID
	/// </summary>
	public int skillID;
	
	/// <summary>
	/// 技能持有英雄
	/// </summary>
	public int heroID;
	
	/// <summary>
	/// 技能等级
	/// </summary>
	public int skillLevel;
	
	// 是否天赋技能
	public int isTalent;
	
	// 顺序
	public int order;
	
	/// <summary>
	/// 是否新的
	/// </summary>
	public bool isNew;

};
