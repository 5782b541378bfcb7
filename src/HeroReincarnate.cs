/// <summary>
/// 武将转生数据
/// </summary>
public struct HeroReincarnate
{
	// 武将转生等级
	public int level;
	
	// 需要玩家武将等级
	public int requiredHeroLevel;
	
	// 兵魂
	public int soldierRune;
	
	// 武魂
	public int heroRune;
	
	// 帅魂
	public int masterRune;
	
	// 轮回卡
	public int reincarnateCard;
	
	// 暴击值
	public int criticalValue;
	
	// 怪物技能(头尾技)
	public int monsterSkillID;
	
	// 怪物技能等級
	public int monsterSkillLevel;
	
	// 反击技能(强制出手技)
	public int counterAttackSkillID;
	
	// 反击技能等级
	public int counterAttackSkillLevel;
}
