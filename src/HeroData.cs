using System.Collections.Generic;
/// <summary>
/// 武将数据
/// </summary>
public struct HeroData {
	
	// 英雄ID
	public int heroID;
	
	// 英雄名称
	public string heroName;
	
	// 英雄的描述性文字
	public string heroDescription;
	
	// 3D模型ID
	public int modelID;
	
	// 天赋技能ID
	public int talentSkillID;
	
	// 初始等级对应的经验值ID
	public int expID;
	
	// 图片
	public string imageName;
	
	// 国别
	public int country;
	
	// 品质
	public int quality;
	
	// 招募需要的武将魂
	public int recruitRequiredSoulCount;
	
	// 初始生命值
	public int initialHP;
	
	// 生命值加成
	public float additionHP;
	
	// 初始魔法值
	public int initialMP;
	
	// 魔法值加成
	public float additionMP;
	
	// 初始攻击力
	public int initialAP;
	
	// 攻击力加成
	public float additionAP;
	
	// 初始防御力
	public int initialDP;
	
	// 防御力加成
	public float additionDP;

	// 英雄关系列表
	public List<HeroRelationship> relationships;
	
	// 武将的转生数据
	public List<HeroReincarnate> reincarnates;

};
