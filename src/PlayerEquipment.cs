/// <summary>
/// 玩家所拥有的一件装备.
/// </summary>
public struct PlayerEquipment {
	
	// 装备索引
    public long equipmentIndex;

	// 装备ID
    public int equipmentID;

	// 装备归属武将
	public int heroID;
	
	/// <summary>
	/// 装备消耗的铜钱
	/// </summary>
	public int consumeMoney;
	
	// 装备等级
	public int equipmentLevel;
	
	//	装备精炼等级
	public int refineLevel;
	
	/// <summary>
	/// 装备精炼经验
	/// </summary>
	public int refineValue;
	
	/// <summary>
	/// 是否新的
	/// </summary>
	public bool isNew;

};
