   
/// <summary>
/// 最后一回合数据
/// </summary>
public struct FinalRound{
	
	// 敌人总Hp
	public int enemyTotalHP;
	
	// 敌人总Mp
	public int enemyTotalMP;
	
	// 玩家总Hp
	public int heroTotalHP;
	
	// 玩家总Mp
	public int heroTotalMP;
	
	// 死亡的武将的ID集合
    public long[] deadIDs;
}
