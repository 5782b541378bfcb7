/// <summary>
/// 更新武将
/// </summary>
public struct UpdateHero
{
	// 刷新的命令
	public int updateCommand;

	// 刷新的新武将的数值
    public PlayerHero playerHero;

	// 刷新的英雄的索引
    public long playerHeroIndex;
}
