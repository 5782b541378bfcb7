/// <summary>
/// 关系数据
/// </summary>
public struct RelationshipData {
	/// <summary>
	/// 关系ID
	/// </summary>
	public int relationID;
	
	/// <summary>
	/// 关系对象ID
	/// </summary>
	public int relationHeroID;
	/// <summary>
	/// 关系名称
	/// </summary>
	public string relationName;
	/// <summary>
	/// 关系描述
	/// </summary>
	public string relationDescription;

	// 关系类型
	public int relationType;
};
