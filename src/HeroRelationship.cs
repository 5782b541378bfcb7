/// <summary>
/// 英雄关系
/// </summary>
public struct HeroRelationship{
	
	// 关系ID
	public int relationID;
	
	// 关系名称
	public string relationName;
	
	// 关系描述
	public string relationDescription;
};
