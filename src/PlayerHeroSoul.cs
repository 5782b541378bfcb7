/// <summary>
/// 玩家所拥有的武将魂
/// </summary>
public struct PlayerHeroSoul{
	// 索引
	public long heroIndex;
	// 武将的ID
	public int heroID;
	// 武将魂的个数
	public int soulCount;
	// 是否新武将魂
	public bool isNew;
};
