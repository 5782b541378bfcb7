/// <summary>
/// 玩家所拥有的武将.
/// </summary>
public struct PlayerHero {
	
	// 索引
	public long heroIndex;

	// 武将的最终名称
	public string heroFinalName;
	
	// 武将的ID
	public int heroID;
	
	// 武将的等级
	public int heroLevel;
	
	// 武将转生等级
	public int reincarnateLevel;
	
	// 经验值
	public int exp;
	
	// 总经验值
	public int totalExp;
	
	// 武将状态
	public int state;
	
	// 武将点数
	public int potential;
	
	// 武将是否正在培养
	public int isTraining;
	
	/// <summary>
	/// An int that shares its name with BreachValueData.breachCount; trainAttribute and
	/// baseAttribute below are structs, so they are stored inline and copied together with the
	/// PlayerHero.
	/// </summary>
	public int breachCount;
	
	// 武将的培养数值
	public TrainAttribute trainAttribute;

	// 武将的基本属性
	public HeroAttribute baseAttribute;

	/// <summary>
	/// 是否新武将
	/// </summary>
	public bool isNew;

};
