/// <summary>
/// 武将属性
/// </summary>
public struct HeroAttribute{
	
	// 生命
	public int hp;
	
	// 魔法
	public int mp;
	
	// 攻击力
	public int ap;
	
	// 防御力
	public int dp;
};
