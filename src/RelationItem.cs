/// <summary>
/// 英雄关系项
/// </summary>
public struct RelationItem{
	
	// 是否激活
	public bool isActive;
	
	// 关系ID
	public int relationID;
};
