/*
 * Lists the numeric command codes used in the cmd field of JSON messages. The requester classes
 * send them this way, for example loginData, equipmentAddData and fastBuyContribution. Every field
 * is a public static int rather than a const, so the values are ordinary mutable fields and cannot
 * serve as switch case labels. No two fields share a value, so a new command needs an unused
 * number. Codes are grouped into numeric blocks by feature, as listed on the class.
 */
using UnityEngine;

/// <summary>
/// Blocks in use: 1000s refresh notices, 2000s battle reports with their details in the 2900s,
/// 3000s login, session and player basics, 4000s static data tables with 4999 for their version
/// info, 5000s heroes, 6000s equipment, 7000s skills, 8000s items and shop, 9000s stages, 10000s
/// arena, 11000s team challenge, 12000s activities, 13000s data updates, 14000s mail, 15000s
/// announcements, 20000s recharge, 21000s chat, 22000s tasks, 23000s boss and 24000 CDKEY.
/// Per-player data codes sit in their feature's block, for example playerHeroData 5005 and
/// playerMailData 14000. 4020 and 4023 are unused.
/// </summary>
public class CommandName
{
    // 登录信息
    public static int loginData = 3000;

    // 心跳命令
    public static int heartBeatData = 3001;

    // 校验
    public static int comeInGame = 3002;

    // 查看玩家阵容，查看战报等命令通用
    public static int checkPlayerData = 3020;

    //升级礼包
    public static int upgradeLveleNotification = 3012;

    // 用户反馈
    public static int feedBackData = 3057;

    // CDKEY
    public static int cdKeyData = 24000;

    // 记录新手引导步骤
    public static int GuideUpdate = 3050;

    // 新手引导完成
    public static int GuideFinish = 3051;

    // 新手引导完成前播放cg
    public static int GuideFinishCG = 3052;

    // 获取新手引导角色列表
    public static int GuideGetRoles = 3053;

    // 选择角色
    public static int GuideChooseRole = 3054;

    // 获取随机名称
    public static int GuideGetRandomName = 3055;

    // 使用名称
    public static int GuideComfigName = 3056;

    // 静态数据版本信息
    public static int prototypeVersionData = 4999;

    // 闯关静态数据
    public static int stagePrototype = 4000;

    // 武将静态数据
    public static int heroPrototype = 4001;

    // 装备静态数据
    public static int equipmentPrototype = 4002;

    // 技能静态数据
    public static int skillPrototype = 4003;

    // 武将羁绊静态数据
    public static int relationshipPrototype = 4004;

    // 等级经验数据
    public static int expPrototype = 4005;

    // 道具静态数据
    public static int itemPrototype = 4006;

    // 官衔静态数据
    public static int prestigePrototype = 4007;

    // 炼制材料静态数据
    public static int refineMaterialPrototype = 4008;

    // 碎片静态数据
    public static int piecePrototype = 4009;

    // 聚宝盆静态数据
    public static int treasurePrototype = 4010;

    // 兵法静态数据
    public static int artOfWarPrototype = 4011;

    // 将魂静态数据
    public static int heroSoulPrototype = 4012;

    // 升级消耗静态数据
    public static int enhanceConsumePrototype = 4013;

    // 材料消耗静态数据
    public static int consumedItemPrototype = 4014;

    // 装备炼制经验静态数据
    public static int refineExpPrototype = 4015;

    // 符文静态数据
    public static int mantraPrototype = 4016;

    // 突破值静态数据
    public static int breachValuePrototype = 4017;

    // TIP静态数据
    public static int tipPrototype = 4018;

    // 功能入口静态数据
    public static int functionConditionPrototype = 4019;

    // VIP静态数据
    public static int vipPrototype = 4021;

    // 军衔静态数据
    public static int gloryPrototype = 4022;

    // 任务静态数据
    public static int taskPrototype = 4024;

    // 错误提示静态数据 
    public static int stateCodePrototype = 4025;

    // 累计登录静态数据
    public static int cumulationLoginPrototype = 4026;

    // 排兵布阵
    public static int arrangeData = 5000;

    // 一键切换
    public static int switchSeatsData = 5004;

    // 玩家信息
    public static int playerData = 3010;

    // 玩家信息更新
    public static int playerContributionData = 3011;

    // 玩家符文数据
    public static int playerMantraData = 3030;

    // 玩家荣誉数据
    public static int playerGloryData = 3040;

    // 玩家闯关信息
    public static int playerStageData = 9000;

    // 玩家武将信息
    public static int playerHeroData = 5005;

    // 玩家武将将魂信息
    public static int playerHeroSoulData = 5010;

    // 玩家装备信息
    public static int playerEquipmentData = 6000;

    // 玩家技能信息
    public static int playerSkillData = 7000;

    // 玩家碎片信息
    public static int playerPieceData = 7007;

    // 玩家道具信息
    public static int playerItemData = 8000;

    // 玩家邮件信息
    public static int playerMailData = 14000;

    // 玩家任务信息
    public static int playerTaskData = 22000;

    // 符文升级
    public static int mantraUpgradeData = 3031;

    // 武将加入 
    public static int heroAddData = 5001;

    // 修改阵型
    public static int heroChangeData = 5002;

    // 训练武将
    public static int heroTrainProcessData = 5008;
    /// <summary>
    /// The result code 5007 sits one below the process code 5008, the reverse of their declaration
    /// order. Look each code up by its own name rather than deriving one from the other.
    /// </summary>
    public static int heroTrainResultData = 5007;

    // 传授武将
    public static int heroImpartProcessData = 5012;
    /// <summary>
    /// Same reversed pairing as training: impart result 5011 sits below impart process 5012. Both
    /// share the 传授武将 comment above.
    /// </summary>
    public static int heroImpartResultData = 5011;

    // 武将招募
    public static int heroRecruitExcuteData = 5091;
    /// <summary>
    /// Recruit state 5090 sits below recruit execute 5091, again the reverse of declaration order.
    /// Both fall under the 招募 comment above.
    /// </summary>
    public static int heroRecruitStateData = 5090;

    // 武将合魂
    public static int heroComposeData = 5006;

    // 武将突破
    public static int heroBreachData = 5009;

    // 分解武将
    public static int heroDecomposeData = 5015;

    // 武将置魂（转生）
    public static int heroReincarnateCheckData = 5016;
    /// <summary>
    /// Reincarnation follows the check-then-execute numbering seen in the activity block: check is
    /// 5016 and execute is 5017, one apart.
    /// </summary>
    public static int heroReincarnateExcuteData = 5017;

    // 更新装备
    public static int equipmentUpdateData = 6001;

    // 加入装备
    public static int equipmentAddData = 6002;

    // 武将修改装备
    public static int equipmentChangeData = 6004;

    // 卸载装备
    public static int equipmentUnloadData = 6003;

    // 装备强化
    public static int equipmentEnhanceData = 6005;

    // 装备炼制
    public static int equipmentRefineData = 6007;

    // 装备出售
    public static int equipmentSellData = 6006;

    // 更新技能
    public static int skillUpdateData = 7001;

    // 添加技能
    public static int skillAddData = 7002;

    // 修改技能
    public static int skillChangeData = 7004;

    // 移除技能
    public static int skillUnloadData = 7003;

    // 技能升级
    public static int skillUpgradeData = 7005;

    // 技能回收
    public static int skillRecycleData = 7012;

    // 天命
    public static int skillBetData = 7006;

    // 找碎片
    public static int skillFindPieceData = 7009;

    // 天命合成
    public static int skillMixData = 7008;

    // 使用物品
    public static int itemUseData = 8004;

    // 物品购买
    public static int itemGoodsData = 8001;

    // 物品购买
    public static int giftGoodsData = 8002;

    // 物品购买
    public static int vipGoodsData = 8006;

    // 物品购买
    public static int buyGoodsData = 8003;

    // 购买并使用贡献
    public static int fastBuyContribution = 8888888;

    // 购买并使用体力
    public static int fastBuyEnergy = 8011;

    // 购买并使用召唤令
    public static int fastBuyOrder = 8010;

    // 行动力刷新通知
    public static int energyRefreshMessage = 1000;

    // 贡献刷新通知
    public static int contributionRefreshMessage = 1001;

    /// <summary>
    /// No comment describes this code. 8007 sits in the item block between vipGoodsData 8006 and
    /// fastBuyOrder 8010, though its Message suffix matches the 1000s refresh notices. Nearby,
    /// fastBuyContribution uses the seven-digit 8888888 rather than an 80xx value.
    /// </summary>
    public static int obtainItemMessage = 8007;

    // 闯关军情
    public static int battleStageData = 2000;

    // 校场战报
    public static int battleArenaData = 2003;

    // NPC军情
    public static int battleNPCData = 2001;

    // 夺宝战报
    public static int battlePlayerData = 2002;

    /// <summary>
    /// Team challenge battle report, 2004. Most detail codes are the report code plus 900: stage
    /// 2000 to 2900, treasure hunt 2002 to 2902, arena 2003 to 2903. This one's detail,
    /// battleFightThroughDetialData, is 2901, not 2904.
    /// </summary>
    public static int battleFightThroughData = 2004;

    /// <summary>
    /// Boss battle report, 2005. Its detail battleBossDetailData is 2904, not 2905. The NPC report
    /// 2001 has no detail code in this class.
    /// </summary>
    public static int battleBossData = 2005;

    // 主关详情
    public static int battleStageDetailData = 2900;

    // 校场详情
    public static int battleArenaDetailData = 2903;

    // 夺宝详情
    public static int battleTreasureHuntDetailData = 2902;

    // 闯关详情
    public static int battleFightThroughDetialData = 2901;

    // BOSS军情详情
    public static int battleBossDetailData = 2904;

    // 闯关奖励
    public static int stageRewardData = 9001;

    // 闯关奖励领取
    public static int stageTakeRewardData = 9002;

    // 普通关卡奖励领取
    public static int stageNormalRewardData = 9010;

    // 全明星奖励领取
    public static int stageAllStarRewardData = 9011;

    // 校验扫荡
    public static int stageSweepCheckData = 9020;

    // 执行扫荡
    public static int stageSweepExecuteData = 9021;

    // 重置闯关
    public static int stageResetChallengeData = 9022;

    // 重置扫荡
    public static int stageResetSweepData = 9023;

    // 校场
    public static int arenaListData = 10000;

    // 校场战报结果
    public static int arenaResultData = 10002;

    // 查看膜拜信息数据
    public static int checkGodData = 10010;

    // 膜拜数据
    public static int worshipGodData = 10011;

    // 团队闯关
    public static int fightThroughDetialData = 11000;

    // 开启团队闯关
    public static int fightThroughInitData = 11001;
    
    // 购买团队闯关副本加成
    public static int fightThroughAdditionData = 11002;

    // 领取团队闯关奖励
    public static int fightThroughRewardData = 11003;

    // 获取团队闯关排行
    public static int fightThroughRankData = 11004;

    // 校验BOSS是否起开
    public static int bossCheckData = 23000;

    // BOSS排行
    public static int bossRecentRankRecordData = 23001;

    // BOSS个人排行
    public static int bossPlayerRankData = 23002;

    // BOSS商店
    public static int bossTokenShopData = 23003;

    // BOSS令牌商店物品详情
    public static int bossTokenGoodsDetailData = 23004;

    // BOSS购买物品
    public static int bossBuyTokenGoodsData = 23005;

    // BOSS详情
    public static int bossFightDetailData = 23010;

    // BOSS实时排行
    public static int bossRTPlayerRankData = 23011;

    // BOSS鼓舞
    public static int bossInspireData = 23012;

    // 活动签到校验
    public static int ActivitySignInCheckData = 12030;

    // 活动签到执行
    public static int ActivitySignInExecuteData = 12031;

    // 活动累计登录校验
    public static int ActivityCumulationLoginCheckData = 12070;

    // 活动累计登录执行
    public static int ActivityCumulationLoginExecuteData = 12071;

    // 活动送宝藏校验
    public static int ActivityCaravanCheckData = 12040;

    // 活动送宝藏执行
    public static int ActivityCaravanExecuteData = 12041;

    // 活动宣战校验
    public static int ActivityDeclareWarCheckData = 12000;

    // 活动宣战执行
    public static int ActivityDeclareWarExecuteData = 12001;

    // 活动进宫校验
    public static int ActivityVisitEmperorCheckData = 12010;

    // 活动退还次数
    public static int ActivityVisitEmperorRetrieveData = 12011;

    // 活动进宫执行
    public static int ActivityVisitEmperorExecuteData = 12012;

    // 活动烹饪校验
    public static int ActivityCookCheckData = 12020;

    // 活动烹饪执行
    public static int ActivityCookExecuteData = 12021;

    // 活动摇钱树校验
    public static int ActivityGoldTreeCheckData = 12080;

    // 活动摇钱树执行
    public static int ActivityGoldTreeExecuteData = 12081;

    // 活动许愿校验
    public static int ActivityDemandCheckData = 12082;

    // 活动许愿执行
    public static int ActivityDemandExecuteData = 12083;

    // 活动许愿结果
    public static int ActivityDemandResultData = 12084;

    // 活动拉箭射靶校验
    public static int ActivityShootRewardCheckData = 12090;

    // 活动拉箭射靶执行抽奖
    public static int ActivityShootRewardExecuteData = 12091;

    // 活动招亲校验与执行
    public static int ActivityMarryCheckData = 12101;
    /// <summary>
    /// Marriage reverses the usual activity pairing, where check ends in 0 and execute in 1
    /// (sign-in 12030/12031, cook 12020/12021). Here check is 12101 and execute is 12100.
    /// </summary>
    public static int ActivityMarryExecuteData = 12100;

    // 活动答题校验
    public static int ActivityExamCheckData = 12050;

    // 答题全部答案
    public static int ActivityExamAnswerAllData = 12051;

    // 活动答题题目校验
    public static int ActivityExamCheckQuestionData = 12052;

    // 活动答题执行
    public static int ActivityExamAnswerData = 12053;

    // 活动答题结果
    public static int ActivityExamResultData = 12055;

    // 活动答题领奖
    public static int ActivityExamGetRewardData = 12054;

    // 活动答题通关显示领奖
    public static int ActivityExamShowRewardData = 12056;

    // 更新军衔信息
    public static int updateStateData = 13000;

    // 更新关卡信息
    public static int updateStageData = 13006;

    // 更新武将信息
    public static int updateHeroData = 13003;

    // 更新武将将魂信息
    public static int updateHeroSoulData = 13004;

    // 更新装备信息
    public static int updateEquipmentData = 13002;

    // 更新技能信息
    public static int updateSkillData = 13001;

    // 更新碎片
    public static int updatePieceData = 13007;

    // 更新道具信息
    public static int updateItemData = 13005;

    // 锁定武将位置
    public static int updateArrangeHeroData = 13008;

    // 更新邮件信息
    public static int updateMailData = 14003;

    // 更新任务信息
    public static int updateTaskData = 22002;

    // 邮件未读通知
    public static int mailNotifyData = 14001;

    // 领取邮件
    public static int mailGetItemData = 14002;

    // 清除邮件
    public static int mailClearData = 14004;

    // 获取公告
    public static int announceBoardData = 15100;

    // 实时公告
    public static int announceNoticeData = 15000;

    // 系统公告
    public static int announceSystemData = 15001;

    // 聊天列表
    public static int chatListData = 21000;

    // 聊天发送
    public static int chatSendData = 21001;

    // 聊天通知
    public static int chatNotifyData = 21002;

    // 领取军令
    public static int taskTakeRewardData = 22001;

    // 充值列表
    public static int RechargeList = 20000;

    // 开始充值
    public static int RechargeCreateOrder = 20001;

    // 校验充值
    public static int RechargeCheckOrder = 20002;

    //充值回调
    public static int RechargeOrderCallback = 20004;

    //充值验证
    public static int RechargeVerify = 20005;

    // 取消订单
    public static int RechargeCanelOrder = 20006;

    /// <summary>
    /// 奖池广播
    /// </summary>
    public static int TipMessgae = 12110;
}
