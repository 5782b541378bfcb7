/// <summary>
/// 传承属性
/// </summary>
public struct ImpartAttribute{
	
	// 生命
	public int hp;
	
	// 法术
	public int mp;
	
	// 攻击
	public int ap;
	
	// 防御
	public int dp;
	
	// 当前转生等级
	public int level;
	
	// 当前转生点
	public int availablePotential;
};
