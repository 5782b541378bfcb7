/// <summary>
/// 快捷连接
/// </summary>
public enum QuickLink {
	/// <summary>
	/// No member has an explicit value, so None is 0 and each later link takes its position;
	/// reordering the members changes their values.
	/// </summary>
	None,				//	没有操作
	ToArmy,				//	前往领兵
	ToHeroSoul,			//	前往购买武将魂
	ToHeroStar,			//	前往武将升星
	ToHeroShow,			//	前往武将展示
	ToHeroTrain,		//	前往武将培养
	ToEquipment,		//	前往装备打造
	ToSkill,			//	前往技能升级
	ToArena,			//	前往跨服竞技
	ToTreasureHunt,		//	前往寻宝
	ToCharge,			//	前往钻石购买
}
