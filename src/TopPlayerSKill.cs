/// <summary>
/// 排行玩家的技能。
/// </summary>
public struct TopPlayerSKill {
	
	public int skillID;
	
	public int skillLevel;
	
	/// <summary>
	/// position is kept here in the place where PlayerSkill uses order.
	/// </summary>
	public int position;
};
