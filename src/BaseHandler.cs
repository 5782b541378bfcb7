/*
 * Holds the shared base type for server-message handlers and the lookup that turns a numeric
 * command code into a handler class name. Each subclass overrides handleJson, which receives the
 * command code and the raw JSON text. Every handler in this document ends by raising an event
 * through GameData.singleTon().callEvent. Many of them first parse the text into a JSONObject and
 * store a parsed result on the GameData singleton. getDataHandlerNameByCommand is a static table
 * written as one if/else-if chain: it compares the code with CommandName members in order and
 * returns the first matching name, or String.Empty when nothing matches. The class keeps no state
 * of its own.
 */
using System;
using UnityEngine;

/// <summary>
/// The class is not abstract and has a public constructor, so a plain BaseHandler can be created;
/// its handleJson then accepts a message and does nothing with it.
/// </summary>
public class BaseHandler
{
    public BaseHandler()
    {
    }

    /// <summary>
    /// The default body is empty, so a command routed to a class that does not override this method
    /// is received and silently dropped. Overrides in this document treat tCmd as the matched
    /// command code and tJsonData as the unparsed payload; several ignore the payload and only
    /// raise the event.
    /// </summary>
    public virtual void handleJson(int tCmd, string tJsonData)
    { 
    
    }

    /// <summary>
    /// Returns the handler class name registered for pCmd. Because the chain is else-if, only the
    /// first matching branch runs: if two CommandName members ever held the same value, the earlier
    /// name would win and the later branch could never be reached. The lookup is linear, with 188
    /// branches and up to 189 comparisons (the recharge branch tests two codes), so an unknown code
    /// is compared against every branch before the method returns.
    /// </summary>
    public static String getDataHandlerNameByCommand(int pCmd)
    {
        // String.Empty is the not-found result: it comes back unchanged when pCmd matches no
        // branch, so a caller has to test for an empty string, not for null.
        String name = String.Empty;
		// Session commands come first: login, heartbeat and entering the game. Each returned
		// string is a class name and has to equal that class's name letter for letter; for
		// example, battleArenaData below yields BattleArenaDataHandler, the class defined in this
		// document.
		if (pCmd == CommandName.loginData) {
			name = "LoginDataHandler";
		} else if (pCmd == CommandName.heartBeatData) {
			name = "HeartBeatDataHandler";
		} else if (pCmd == CommandName.comeInGame) {
			name = "ComeInGameHandler";
		} else if (pCmd == CommandName.checkPlayerData) {
			name = "CheckPlayerDataHandler";
		} else if (pCmd == CommandName.upgradeLveleNotification) {
			name = "PlayerLvevlUpgradeHandler";
		} else if (pCmd == CommandName.feedBackData) {
			name = "FeedBackDataHandler";
		} else if (pCmd == CommandName.cdKeyData) {
			name = "CDKeyDataHandler";
		} else if (pCmd == CommandName.GuideUpdate) {
			name = "GuideUpdateHandler";
		} else if (pCmd == CommandName.GuideComfigName) {
			name = "GuideComfigNameHandler";
		} else if (pCmd == CommandName.GuideChooseRole) {
			name = "GuideChooseRoleHandler";
		} else if (pCmd == CommandName.GuideGetRandomName) {
			name = "GuideGetRandomNameHandler";
		} else if (pCmd == CommandName.GuideGetRoles) {
			name = "GuideGetRolesHandler";
		} else if (pCmd == CommandName.GuideFinishCG) {
			name = "GuideChooseRoleHandler";
		} else if (pCmd == CommandName.prototypeVersionData) {
			name = "PrototypeVersionDataHandler";
		} else if (pCmd == CommandName.stagePrototype) {
			name = "StagePrototypeHandler";
		} else if (pCmd == CommandName.heroPrototype) {
			name = "HeroPrototypeHandler";
		} else if (pCmd == CommandName.equipmentPrototype) {
			name = "EquipmentPrototypeHandler";
		} else if (pCmd == CommandName.skillPrototype) {
			name = "SkillPrototypeHandler";
		} else if (pCmd == CommandName.relationshipPrototype) {
			name = "RelationshipPrototypeHandler";
		} else if (pCmd == CommandName.expPrototype) {
			name = "ExpPrototypeHandler";
		} else if (pCmd == CommandName.itemPrototype) {
			name = "ItemPrototypeHandler";
		} else if (pCmd == CommandName.prestigePrototype) {
			name = "PrestigePrototypeHandler";
		} else if (pCmd == CommandName.refineMaterialPrototype) {
			name = "RefineMaterialPrototypeHandler";
		} else if (pCmd == CommandName.piecePrototype) {
			name = "PiecePrototypeHandler";
		} else if (pCmd == CommandName.treasurePrototype) {
			name = "TreasurePrototypeHandler";
		} else if (pCmd == CommandName.artOfWarPrototype) {
			name = "ArtOfWarPrototypeHandler";
		} else if (pCmd == CommandName.heroSoulPrototype) {
			name = "HeroSoulPrototypeHandler";
		} else if (pCmd == CommandName.enhanceConsumePrototype) {
			name = "EnhanceConsumePrototypeHandler";
		} else if (pCmd == CommandName.consumedItemPrototype) {
			name = "ConsumedItemPrototypeHandler";
		} else if (pCmd == CommandName.refineExpPrototype) {
			name = "RefineExpPrototypeHandler";
		} else if (pCmd == CommandName.mantraPrototype) {
			name = "MantraPrototypeHandler";
		} else if (pCmd == CommandName.breachValuePrototype) {
			name = "BreachValuePrototypeHandler";
		} else if (pCmd == CommandName.tipPrototype) {
			name = "TipPrototypeHandler";
		} else if (pCmd == CommandName.functionConditionPrototype) {
			name = "FunctionConditionPrototypeHandler";
		} else if (pCmd == CommandName.vipPrototype) {
			name = "VipPrototypeHandler";
		} else if (pCmd == CommandName.gloryPrototype) {
			name = "GloryPrototypeHandler";
		} else if (pCmd == CommandName.taskPrototype) {
			name = "TaskPrototypeHandler";
		} else if (pCmd == CommandName.stateCodePrototype) {
			name = "StateCodePrototypeHandler";
		} else if (pCmd == CommandName.cumulationLoginPrototype) {
			name = "CumulationLoginPrototypeHandler";
		} else if (pCmd == CommandName.arrangeData) {
			name = "ArrangeDataHandler";
		} else if (pCmd == CommandName.switchSeatsData) {
			name = "SwitchSeatsDataHandler";
		} else if (pCmd == CommandName.playerData) {
			name = "PlayerDataHandler";
		} else if (pCmd == CommandName.playerContributionData) {
			name = "PlayerContributionDataHandler";
		} else if (pCmd == CommandName.playerMantraData) {
			name = "PlayerMantraDataHandler";
		} else if (pCmd == CommandName.playerGloryData) {
			name = "PlayerGloryDataHandler";
		} else if (pCmd == CommandName.playerStageData) {
			name = "PlayerStageDataHandler";
		} else if (pCmd == CommandName.playerHeroData) {
			name = "PlayerHeroDataHandler";
		} else if (pCmd == CommandName.playerHeroSoulData) {
			name = "PlayerHeroSoulDataHandler";
		} else if (pCmd == CommandName.playerEquipmentData) {
			name = "PlayerEquipmentDataHandler";
		} else if (pCmd == CommandName.playerSkillData) {
			name = "PlayerSkillDataHandler";
		} else if (pCmd == CommandName.playerPieceData) {
			name = "PlayerPieceDataHandler";
		} else if (pCmd == CommandName.playerItemData) {
			name = "PlayerItemDataHandler";
		} else if (pCmd == CommandName.playerMailData) {
			name = "PlayerMailDataHandler";
		} else if (pCmd == CommandName.playerTaskData) {
			name = "PlayerTaskDataHandler";
		} else if (pCmd == CommandName.mantraUpgradeData) {
			name = "MantraUpgradeDataHandler";
		} else if (pCmd == CommandName.heroAddData) {
			name = "HeroAddDataHandler";
		} else if (pCmd == CommandName.heroChangeData) {
			name = "HeroChangeDataHandler";
		} else if (pCmd == CommandName.heroTrainProcessData) {
			name = "HeroTrainProcessDataHandler";
		} else if (pCmd == CommandName.heroTrainResultData) {
			name = "HeroTrainResultDataHandler";
		} else if (pCmd == CommandName.heroImpartProcessData) {
			name = "HeroImpartProcessDataHandler";
		} else if (pCmd == CommandName.heroImpartResultData) {
			name = "HeroImpartResultDataHandler";
		} else if (pCmd == CommandName.heroRecruitExcuteData) {
			name = "HeroRecruitExcuteDataHandler";
		} else if (pCmd == CommandName.heroRecruitStateData) {
			name = "HeroRecruitStateDataHandler";
		} else if (pCmd == CommandName.heroComposeData) {
			name = "HeroComposeDataHandler";
		} else if (pCmd == CommandName.heroBreachData) {
			name = "HeroBreachDataHandler";
		} else if (pCmd == CommandName.heroDecomposeData) {
			name = "HeroDecomposeDataHandler";
		} else if (pCmd == CommandName.heroReincarnateCheckData) {
			name = "HeroReincarnateCheckDataHandler";
		} else if (pCmd == CommandName.heroReincarnateExcuteData) {
			name = "HeroReincarnateExcuteDataHandler";
		} else if (pCmd == CommandName.equipmentUpdateData) {
			name = "EquipmentUpdateDataHandler";
		} else if (pCmd == CommandName.equipmentAddData) {
			name = "EquipmentAddDataHandler";
		} else if (pCmd == CommandName.equipmentChangeData) {
			name = "EquipmentChangeDataHandler";
		} else if (pCmd == CommandName.equipmentUnloadData) {
			name = "EquipmentUnloadDataHandler";
		} else if (pCmd == CommandName.equipmentEnhanceData) {
			name = "EquipmentEnhanceDataHandler";
		} else if (pCmd == CommandName.equipmentRefineData) {
			name = "EquipmentRefineDataHandler";
		} else if (pCmd == CommandName.equipmentSellData) {
			name = "EquipmentSellDataHandler";
		} else if (pCmd == CommandName.skillUpdateData) {
			name = "SkillUpdateDataHandler";
		} else if (pCmd == CommandName.skillAddData) {
			name = "SkillAddDataHandler";
		} else if (pCmd == CommandName.skillChangeData) {
			name = "SkillChangeDataHandler";
		} else if (pCmd == CommandName.skillUnloadData) {
			name = "SkillUnloadDataHandler";
		} else if (pCmd == CommandName.skillUpgradeData) {
			name = "SkillUpgradeDataHandler";
		} else if (pCmd == CommandName.skillRecycleData) {
			name = "SkillRecycleDataHandler";
		} else if (pCmd == CommandName.skillBetData) {
			name = "SkillBetDataHandler";
		} else if (pCmd == CommandName.skillFindPieceData) {
			name = "SkillFindPieceDataHandler";
		} else if (pCmd == CommandName.skillMixData) {
			name = "SkillMixDataHandler";
		} else if (pCmd == CommandName.itemUseData) {
			name = "ItemUseDataHandler";
		} else if (pCmd == CommandName.itemGoodsData) {
			name = "ItemGoodsDataHandler";
		} else if (pCmd == CommandName.giftGoodsData) {
			name = "GiftGoodsDataHandler";
		} else if (pCmd == CommandName.vipGoodsData) {
			name = "VipGoodsDataHandler";
		} else if (pCmd == CommandName.buyGoodsData) {
			name = "BuyGoodsDataHandler";
		} else if (pCmd == CommandName.fastBuyContribution) {
			name = "FastBuyContributionMessgaeHandler";
		} else if (pCmd == CommandName.fastBuyEnergy) {
			name = "FastBuyEnergyMessgaeHandler";
		} else if (pCmd == CommandName.fastBuyOrder) {
			name = "FastBuyOrderMessgaeHandler";
		} else if (pCmd == CommandName.energyRefreshMessage) {
			name = "EnergyRefreshMessageHandler";
		} else if (pCmd == CommandName.contributionRefreshMessage) {
			name = "ContributionRefreshMessageHandler";
		} else if (pCmd == CommandName.obtainItemMessage) {
			name = "ObtainItemMessageHandler";
		} else if (pCmd == CommandName.battleStageData) {
			name = "BattleStageDataHandler";
		} else if (pCmd == CommandName.battleArenaData) {
			name = "BattleArenaDataHandler";
		} else if (pCmd == CommandName.battleNPCData) {
			name = "BattleNPCDataHandler";
		} else if (pCmd == CommandName.battlePlayerData) {
			name = "BattlePlayerDataHandler";
		} else if (pCmd == CommandName.battleFightThroughData) {
			name = "BattleFightThroughDataHandler";
		} else if (pCmd == CommandName.battleBossData) {
			name = "BattleBossDataHandler";
		} else if (pCmd == CommandName.battleStageDetailData) {
			name = "BattleStageDetailDataHandler";
		} else if (pCmd == CommandName.battleArenaDetailData) {
			name = "BattleArenaDetialDataHandler";
		} else if (pCmd == CommandName.battleTreasureHuntDetailData) {
			name = "BattleArenaDetialDataHandler";
		} else if (pCmd == CommandName.battleFightThroughDetialData) {
			name = "BattleFightThroughDetialDataHandler";
		} else if (pCmd == CommandName.battleBossDetailData) {
			name = "BattleBossDetailDataHandler";
		} else if (pCmd == CommandName.stageRewardData) {
			name = "StageRewardDataHandler";
		} else if (pCmd == CommandName.stageTakeRewardData) {
			name = "StageTakeRewardDataHandler";
		} else if (pCmd == CommandName.stageNormalRewardData) {
			name = "StageNormalRewardDataHandler";
		} else if (pCmd == CommandName.stageAllStarRewardData) {
			name = "StageAllStarRewardDataHandler";
		} else if (pCmd == CommandName.stageSweepCheckData) {
			name = "StageSweepCheckDataHandler";
		} else if (pCmd == CommandName.stageSweepExecuteData) {
			name = "StageSweepExecuteDataHandler";
		} else if (pCmd == CommandName.stageResetChallengeData) {
			name = "StageResetChallengeDataHandler";
		} else if (pCmd == CommandName.stageResetSweepData) {
			name = "StageResetSweepDataHandler";
		} else if (pCmd == CommandName.arenaListData) {
			name = "ArenaListDataHandler";
		} else if (pCmd == CommandName.arenaResultData) {
			name = "ArenaResultDataHandler";
		} else if (pCmd == CommandName.checkGodData) {
			name = "CheckGodDataHandler";
		} else if (pCmd == CommandName.worshipGodData) {
			name = "WorshipGodDataHandler";
		} else if (pCmd == CommandName.fightThroughDetialData) {
			name = "FightThroughDetailDataHandler";
		} else if (pCmd == CommandName.fightThroughInitData) {
			name = "FightThroughInitDataHandler";
		} else if (pCmd == CommandName.fightThroughAdditionData) {
			name = "FightThroughAdditionDataHandler";
		} else if (pCmd == CommandName.fightThroughRewardData) {
			name = "FightThroughRewardDataHandler";
		} else if (pCmd == CommandName.fightThroughRankData) {
			name = "FightThroughRankDataHandler";
		} else if (pCmd == CommandName.bossCheckData) {
			name = "BossCheckDataHandler";
		} else if (pCmd == CommandName.bossRecentRankRecordData) {
			name = "BossRecentRankRecordDataHandler";
		} else if (pCmd == CommandName.bossPlayerRankData) {
			name = "BossPlayerRankDataHandler";
		} else if (pCmd == CommandName.bossTokenShopData) {
			name = "BossTokenShopDataHandler";
		} else if (pCmd == CommandName.bossTokenGoodsDetailData) {
			name = "BossTokenGoodsDetailDataHandler";
		} else if (pCmd == CommandName.bossBuyTokenGoodsData) {
			name = "BossBuyTokenGoodsDataHandler";
		} else if (pCmd == CommandName.bossFightDetailData) {
			name = "BossFightDetailDataHandler";
		} else if (pCmd == CommandName.bossRTPlayerRankData) {
			name = "BossRTPlayerRankDataHandler";
		} else if (pCmd == CommandName.bossInspireData) {
			name = "BossInspireDataHandler";
		} else if (pCmd == CommandName.ActivitySignInCheckData) {
			name = "ActivitySignInCheckDataHandler";
		} else if (pCmd == CommandName.ActivitySignInExecuteData) {
			name = "ActivitySignInExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityCumulationLoginCheckData) {
			name = "ActivityCumulationLoginCheckDataHandler";
		} else if (pCmd == CommandName.ActivityCumulationLoginExecuteData) {
			name = "ActivityCumulationLoginExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityCaravanCheckData) {
			name = "ActivityCaravanCheckDataHandler";
		} else if (pCmd == CommandName.ActivityCaravanExecuteData) {
			name = "ActivityCaravanExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityDeclareWarCheckData) {
			name = "ActivityDeclareWarCheckDataHandler";
		} else if (pCmd == CommandName.ActivityDeclareWarExecuteData) {
			name = "ActivityDeclareWarExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityVisitEmperorCheckData) {
			name = "ActivityVisitEmperorCheckDataHandler";
		} else if (pCmd == CommandName.ActivityVisitEmperorRetrieveData) {
			name = "ActivityVisitEmperorRetrieveDataHandler";
		} else if (pCmd == CommandName.ActivityVisitEmperorExecuteData) {
			name = "ActivityVisitEmperorExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityCookCheckData) {
			name = "ActivityCookCheckDataHandler";
		} else if (pCmd == CommandName.ActivityCookExecuteData) {
			name = "ActivityCookExecuteDataHandler"; 
		} else if (pCmd == CommandName.ActivityGoldTreeCheckData) {
			name = "ActivityGoldTreeCheckDataHandler";
		} else if (pCmd == CommandName.ActivityGoldTreeExecuteData) {
			name = "ActivityGoldTreeExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityDemandCheckData) {
			name = "ActivityDemandCheckDataHandler";
		} else if (pCmd == CommandName.ActivityDemandExecuteData) {
			name = "ActivityDemandExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityDemandResultData) {
			name = "ActivityDemandResultDataHandler";
		} else if (pCmd == CommandName.ActivityShootRewardCheckData) {
			name = "ActivityShootRewardCheckDataHandler";
		} else if (pCmd == CommandName.ActivityShootRewardExecuteData) {
			name = "ActivityShootRewardExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityMarryCheckData) {
			name = "ActivityMarryCheckDataHandler";
		} else if (pCmd == CommandName.ActivityMarryExecuteData) {
			name = "ActivityMarryExecuteDataHandler";
		} else if (pCmd == CommandName.ActivityExamCheckData) {
			name = "ActivityExamCheckDataHandler";
		} else if (pCmd == CommandName.ActivityExamAnswerAllData) {
			name = "ActivityExamAnswerAllDataHandler";
		} else if (pCmd == CommandName.ActivityExamCheckQuestionData) {
			name = "ActivityExamCheckQuestionDataHandler";
		} else if (pCmd == CommandName.ActivityExamAnswerData) {
			name = "ActivityExamAnswerDataHandler";
		} else if (pCmd == CommandName.ActivityExamResultData) {
			name = "ActivityExamResultDataHandler";
		} else if (pCmd == CommandName.ActivityExamGetRewardData) {
			name = "ActivityExamGetRewardDataHandler";
		} else if (pCmd == CommandName.ActivityExamShowRewardData) {
			name = "ActivityExamShowRewardDataHandler";
		} else if (pCmd == CommandName.updateStateData) {
			name = "UpdateStateDataHandler";
		} else if (pCmd == CommandName.updateStageData) {
			name = "UpdateStageDataHandler";
		} else if (pCmd == CommandName.updateHeroData) {
			name = "UpdateHeroDataHandler";
		} else if (pCmd == CommandName.updateHeroSoulData) {
			name = "UpdateHeroSoulDataHandler";
		} else if (pCmd == CommandName.updateEquipmentData) {
			name = "UpdateEquipmentDataHandler";
		} else if (pCmd == CommandName.updateSkillData) {
			name = "UpdateSkillDataHandler";
		} else if (pCmd == CommandName.updatePieceData) {
			name = "UpdatePieceDataHandler";
		} else if (pCmd == CommandName.updateItemData) {
			name = "UpdateItemDataHandler";
		} else if (pCmd == CommandName.updateArrangeHeroData) {
			name = "UpdateArrangeHeroDataHandler";
		} else if (pCmd == CommandName.updateMailData) {
			name = "UpdateMailDataHandler";
		} else if (pCmd == CommandName.updateTaskData) {
			name = "UpdateTaskDataHandle";
		} else if (pCmd == CommandName.mailNotifyData) {
			name = "MailNotifyDataHandler";
		} else if (pCmd == CommandName.mailGetItemData) {
			name = "MailGetItemDataHandler";
		} else if (pCmd == CommandName.mailClearData) {
			name = "MailClearDataHandler";
		} else if (pCmd == CommandName.announceBoardData) {
			name = "AnnounceBoardDataHandler";
		} else if (pCmd == CommandName.announceNoticeData) {
			name = "AnnounceNoticeDataHandler";
		} else if (pCmd == CommandName.announceSystemData) {
			name = "AnnounceSystemDataHandler";
		} else if (pCmd == CommandName.chatListData) {
			name = "ChatListDataHandler";
		} else if (pCmd == CommandName.chatSendData) {
			name = "ChatSendDataHandler";
		} else if (pCmd == CommandName.chatNotifyData) {
			name = "ChatNotifyDataHandler";
		} else if (pCmd == CommandName.taskTakeRewardData) {
			name = "TaskTakeRewardDataHandler";
		} else if (pCmd == CommandName.RechargeList) {
			name = "RechargeListDataHandle";
		} else if (pCmd == CommandName.RechargeCheckOrder) {
			name = "RechargeCheckOrderDataHandle";
		} else if (pCmd == CommandName.RechargeCreateOrder) {
			name = "RechargeOrderIDDataHandle";
		} else if (pCmd == CommandName.RechargeVerify) {
			name = "RechargeVerifyOrderDataHandle";
		} else if (pCmd == CommandName.RechargeOrderCallback || pCmd == CommandName.RechargeCanelOrder) {
			name = "VIPInfoDataHandle";
		} else if (pCmd == CommandName.TipMessgae) {
			name = "TipMessagevHandler";
		}
            
        return name;       
    }
		
}
