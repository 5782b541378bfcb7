/// <summary>
/// Sound categories for system actions and game features, with contiguous values 0 to 11 and
/// System_ClickButton as the zero default; adding new sounds after System_RecruitFinish leaves the
/// existing values unchanged.
/// </summary>
public enum SystemSoundType 
  {
   	System_ClickButton				=		0	,	// 系统  点击按钮
   	System_ClickBackButton			=		1	,	// 系统  点击返回按钮	
   	System_OpenChest				=		2	,	// 系统  打开宝箱
   	System_PlayerUpgrade			=		3	,	// 主角  升级
   	System_EquipmentEnhance			=		4	,	// 系统  装备强化
   	System_SkillUpgrade				=		5	,	// 武将  技能强化
   	System_SkillMix					=		6	,	// 武将  技能合
   	System_VisitEmperor				=		7	,	// 商路  拜访君主
   	System_VisitEmperorGetReward	=		8	,	// 商路  拜访获得奖励
   	System_CookFinish				=		9	,	// 商路  烹制完成
   	System_Caravan					=		10	,	// 商路  走镖
   	System_RecruitFinish			=		11	,	// 招兵  招兵完成    
};
