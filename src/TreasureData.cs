/// <summary>
/// 神兵数据
/// </summary>
public struct TreasureData
{
	
	//	神兵ID
	public int treasureID;
	
	// 名称
	public string name;
	
	// 描述
	public string description;
	
	// 品质
	public int quality;
};
