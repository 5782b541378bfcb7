/// <summary>
/// 玩家的荣耀
/// </summary>
public struct PlayerGlory
{
	
	//	激活情况
	public bool active;
	
	//	物品ID
	public int gloryID;
	
	//  更新日期
	public long updateTime;
	
}
