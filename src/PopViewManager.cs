/*
 * Static entry points that open popups and feature screens: each loads a prefab from Resources,
 * parents it under the shared uiRoot with NGUITools.AddChild, calls its init method and returns
 * the component. Error and reconnection views replace any existing instance, the waiting view is
 * added or removed, and the shop view is cached in shopView. Scene-based features clean battle
 * state before loading a scene. Quick links either record a target and load land_0, or, inside the
 * main scene, tear down the current views before opening the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopViewManager : MonoBehaviour {
    
    /// <summary>
    /// Parent for every view created here. Only showReconnection, showWaiting and showError check
    /// it for null and return early; the other methods use it without a check.
    /// </summary>
    public static GameObject uiRoot;
	/// <summary>
	/// Last shop view returned by openView_ShopList, reused while it still exists.
	/// </summary>
	public static View_ShopList shopView;
	#region Pop_View
	
	// 显示报错提示界面.
	public static ReconnectionView showReconnection(string pMsg)
	{
        // With no UI root there is nowhere to attach the prompt, so callers get null and must
        // handle it.
        if (uiRoot == null)
        {
            return null;
        }
		// Only one reconnection prompt is kept: an existing one is destroyed before a new one is
		// created. Destroy takes effect at the end of the frame, so both exist briefly.
		ReconnectionView reconnection  = uiRoot.GetComponentInChildren<ReconnectionView>();
		if(reconnection != null)
		{
            Destroy(reconnection.gameObject);
		}
		// initReconnectionView runs initView on the new prompt and moves it to z -4100.
		reconnection = NGUITools.AddChild(uiRoot, Resources.Load("UI/PopViews/ReconnectionView") as GameObject).GetComponent<ReconnectionView>();
		reconnection.initReconnectionView(pMsg);
		return reconnection;
	}
	
	// 显示正在等待.
	public static void showWaiting(bool pShow = true)
	{
        if (uiRoot == null)
        {
            return;
        }
		Debugger.print("show waiting!!!!!!!!!!!!!! :: " + pShow);
		// At most one waiting indicator is kept: showing adds one only if none is found, and
		// hiding destroys the one found. Example: showWaiting(), showWaiting(), showWaiting(false)
		// leaves none, because the second call finds the instance the first call added.
		WaitingView waitingView = uiRoot.GetComponentInChildren<WaitingView>();
		if(pShow)
		{
			if(waitingView == null)
			{
				NGUITools.AddChild(uiRoot, Resources.Load("UI/PopViews/WaitingView") as GameObject);
			}
		}
		else
		{
			if(waitingView != null)
			{
                Destroy(waitingView.gameObject);
			}
		}
	}
	
	// 显示错误提示界面.
	public static ErrorView showError(bool pShow, string pErroMsg = "Error!", bool pAutoClose = false, bool pIsSpecial = false)
	{
        // Returns null without touching any existing box when uiRoot is missing.
        if (uiRoot == null)
        {
            return null;
        }
		// Any existing error box is destroyed first, even when hiding. Its OnDestroy stops a
		// pending auto-close coroutine, so the old box cannot close itself late.
		ErrorView errorView = uiRoot.GetComponentInChildren<ErrorView>();
		if(errorView != null)
		{
            Destroy(errorView.gameObject);
		}
		// Calling with pShow false dismisses the box; the method returns null after the removal.
		if(!pShow)
		{
			return null;
		}
		// With the default arguments the box reads Error!, uses the normal style, does not close
		// itself and blocks touches behind it with its mask collider.
		errorView = NGUITools.AddChild(uiRoot, Resources.Load("UI/PopViews/ErrorView") as GameObject).GetComponent<ErrorView>();
		errorView.initErrorView(pErroMsg, pAutoClose, pIsSpecial);
		return errorView;
	}
    #endregion

    #region Upgrade Level Tip Views
    public static UpgradeTipView showUpgradeLevelTip(int currentLevl, int offsetHeroCount, int gainGold, int gainSliver)
    {
		// Each call adds a new upgrade tip; nothing here removes earlier ones. Level, hero count
		// offset and both gains are passed through unchanged.
		UpgradeTipView upgradeTipView = NGUITools.AddChild(uiRoot, Resources.Load("UI/PopViews/TipViews/UpgradeTipView") as GameObject).GetComponent<UpgradeTipView>();
        upgradeTipView.InitUpgradeTipView(currentLevl, offsetHeroCount, gainGold, gainSliver);
        return upgradeTipView;
    }
	#endregion
	
	#region Tip_View
	
	// 显示选择弹出框.
	public static TipChooseView showTipChoose(
		string pMessage,
        string pSureStr = "",
	    string pCancelStr = ""
	)
	{
		// The tip views from here on follow one pattern: load the prefab, add it under uiRoot,
		// call its init method with the arguments unchanged and return it. Repeated calls stack
		// separate instances, and empty sure or cancel strings are passed on as they are.
		TipChooseView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipChooseView") as GameObject).GetComponent<TipChooseView>();
		tipView.initTipChooseView (pMessage, pSureStr, pCancelStr);
		return tipView;
	}
	
	// 显示出售物品(神兵)弹出框.
	public static TipSellEquipmentView showTipSellEquipment(int pEquipmentID)
	{
		TipSellEquipmentView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipSellEquipmentView") as GameObject).GetComponent<TipSellEquipmentView>();
		tipView.initTipSellEquipmentView(pEquipmentID);
		return tipView;
	}
	
	// 显示兵法弹出框.
	public static TipRecycleSkillView showTipRecycleSkillView(int pSkillID)
	{
		TipRecycleSkillView tipView  = NGUITools.AddChild(
            uiRoot, Resources.Load("UI/PopViews/TipViews/TipRecycleSkillView") as GameObject).GetComponent<TipRecycleSkillView>();
		tipView.initTipSellSkillView(pSkillID);
		return tipView;
	}
	
	//显示信息弹出框(未知物品)
	public static TipView showTip(string pName, string pInformation, 
	                              ItemType pItemType, string pIconName, int pQuality = 0,bool pIsSoul = false)
	{
		TipView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipView") as GameObject).GetComponent<TipView>();
		tipView.initTipView(pName, pInformation, pItemType, pIconName, pQuality,pIsSoul);
		return tipView;
	}
	//显示信息弹出框(多物品)
	public static TipMultiItemView showTipMultiItemView(ObtainItemMessage pMessage, bool pJustShow = false)
	{
		TipMultiItemView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipMultiItemView") as GameObject).GetComponent<TipMultiItemView>();
		tipView.initTipMultiItemView(pMessage, pJustShow);
        // While the guide is enabled, this popup becomes the guide's ActionTarget, replacing the
        // target it held before.
        if (GuideMananger.Instance.Enabled)
        {
            GuideMananger.Instance.ActionTarget = tipView.gameObject;
        }
		return tipView;
	}
	//显示礼包信息
	public static TipGetGiftView showTipGetGiftView(string pContent)
	{
		TipGetGiftView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipGetGiftView") as GameObject).GetComponent<TipGetGiftView>();
		tipView.initTipGetGiftView(pContent);
		return tipView;
	}
	
		
	//显示福禄喜
	public static TipGetFortuneView showTipGetFortune(FortuneType pFortuneType, int pFortune)
	{
		TipGetFortuneView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipGetFortuneView") as GameObject).GetComponent<TipGetFortuneView>();
		tipView.initTipGetFortuneView(pFortuneType, pFortune);
		return tipView;
	}
	
	//显示商品物品信息弹出框(主要功能公告和小二信息公告使用)
	public static TipShopItemView showTipShopItem(string pName, string pInformation, 
	                              ItemType pItemType, string pIconName)
	{
		TipShopItemView tipView  = NGUITools.AddChild(
			uiRoot, Resources.Load("UI/PopViews/TipViews/TipShopItemView") as GameObject).GetComponent<TipShopItemView>();
		tipView.initTipShopItemView(pName, pInformation, pItemType, pIconName);
		return tipView;
	}
	#endregion
	
	#region Open_Functions
	
	//打开竞技场功能列表界面
	public static View_ArenaList openView_ArenaList()
	{
		// The feature screens below build a fresh instance on each call and run initView or their
		// own init method before returning it.
		View_ArenaList arenaList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Battles/View_Arena/View_ArenaList") as GameObject).GetComponent<View_ArenaList>();
		arenaList.initView();
		return arenaList;
	}
	//打开探宝功能列表界面
	public static View_TreasureHunt openView_TreasureHunt()
	{
		View_TreasureHunt treasureHunt = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Battles/View_TreasureHunt/View_TreasureHunt") as GameObject).GetComponent<View_TreasureHunt>();
		treasureHunt.initView();
		return treasureHunt;
	}

	//打开闯关
	public static void openFightThrough()
	{
		// Battle state is cleaned before the scene load, here and likewise in openBoss,
		// openView_HeroRecruit and the activity openers.
		GameData.singleTon().cleanUpBattleState();
		GameData.singleTon().currentSceneMgr.loadScene("FightThroughScene");
	}
	//打开闯关榜
	public static View_FightThroughRankList openView_FightThroughRankList()
	{
		View_FightThroughRankList fightRankList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Battles/View_FightThrough/View_FightThroughRankList") as GameObject).GetComponent<View_FightThroughRankList>();
		fightRankList.initView();
		return fightRankList;
	}
	//打开Boss试炼
	public static void openBoss()
	{
		GameData.singleTon().cleanUpBattleState();
		GameData.singleTon().currentSceneMgr.loadScene("BossScene");
	}
	//打开Boss商店
	public static View_BossTokenShopList openView_BossTokenShopList()
	{
		View_BossTokenShopList bossTokenShopList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Battles/View_Boss/View_BossTokenShopList/View_BossTokenShopList") as GameObject).GetComponent<View_BossTokenShopList>();
		bossTokenShopList.initView();
		return bossTokenShopList;
	}
	//打开Boss排行
	public static View_BossPlayerRank openView_BossPlayerRank()
	{
		View_BossPlayerRank bossPlayerRank = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Battles/View_Boss/View_BossPlayerRank/View_BossPlayerRank") as GameObject).GetComponent<View_BossPlayerRank>();
		bossPlayerRank.initView();
		return bossPlayerRank;
	}
	
	//打开签到功能列表界面
	public static View_SignInList openView_SignInList()
	{
		View_SignInList signInList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_SignIn/View_SignInList") as GameObject).GetComponent<View_SignInList>();
		signInList.initView();
		return signInList;
	}
	//打开公告功能列表界面
	public static View_AnnounceList openView_AnnounceList()
	{
		View_AnnounceList announceList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Announce/View_AnnounceList") as GameObject).GetComponent<View_AnnounceList>();
		announceList.initView();
		return announceList;
	}
	//打开登陆奖励功能列表界面
	public static View_LoginRewardList openView_LoginRewardList()
	{
		View_LoginRewardList loginRewardList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_LoginReward/View_LoginRewardList") as GameObject).GetComponent<View_LoginRewardList>();
		loginRewardList.initView();
		return loginRewardList;
	}
	//打开商店功能列表界面
	public static View_ShopList openView_ShopList()
	{
		// Reuses the cached shop while it exists. Unity's null check is true for destroyed
		// objects, so after clearBeforeLink destroys the shop, shopView == null and a new one is
		// built and initialised. Example: the first call creates shop A and caches it; a second
		// call returns A without running initView again.
		View_ShopList shop = shopView;
		if(shopView == null)
		{
			shop = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Shop/View_ShopList") as GameObject).GetComponent<View_ShopList>();
			shop.initView();			
		}
		shopView = shop;
		return shop;
	}
	//打开VIP功能列表界面
	public static View_Vip openView_Vip()
	{
		View_Vip vip = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_VIP/VIP") as GameObject).GetComponent<View_Vip>();
		vip.initView();
		return vip;
	}
	//打开充值功能列表界面
	public static View_Recharge openView_Recharge()
	{
		View_Recharge recharge = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Recharge/Recharge") as GameObject).GetComponent<View_Recharge>();
		recharge.initView();
		return recharge;
	}
	//打开日常任务界面
	public static View_DailyTaskList openView_DailyTaskList()
	{
		View_DailyTaskList dailyTask = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_DailyTask/View_DailyTaskList") as GameObject).GetComponent<View_DailyTaskList>();
		dailyTask.initView();
		return dailyTask;
	}
	//打开成就界面
	public static View_GloryList openView_GloryList()
	{
		View_GloryList gloryList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Glory/View_GloryList/View_GloryList") as GameObject).GetComponent<View_GloryList>();
		gloryList.initView();
		return gloryList;
	}
	//打开设置界面
	public static View_Settings openView_Settings()
	{
		View_Settings setting = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Settings/View_Settings") as GameObject).GetComponent<View_Settings>();
		setting.initView();
		return setting;
	}
	//打开邮件界面
	public static View_MailList openView_MailList()
	{
		View_MailList mailList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Mails/View_MailList") as GameObject).GetComponent<View_MailList>();
		mailList.initView();
		return mailList;
	}
	/// <summary>
	/// 打开武将界面.
	/// </summary>
	/// <returns>打开的将领列表界面.</returns>
	/// <param name="pType">界面类型.</param>
	/// <param name="pHeroID">武将id(当type是选择时有用).</param>
	public static View_HeroList openView_HeroList(View_HeroListType pType = View_HeroListType.Normal, int pHeroID = 0)
	{
		// pHeroID is forwarded to initView_HeroList together with pType; the default 0 pairs with
		// the Normal type.
		View_HeroList heroList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Heroes/View_HeroList/View_HeroList") as GameObject).GetComponent<View_HeroList>();
		heroList.initView_HeroList(pType, pHeroID);
		return heroList;
	}

	/// <summary>
	/// 打开神兵界面.
	/// </summary>
	/// <returns>打开的神兵列表界面.</returns>
	/// <param name="pEquipmentType">神兵类型.</param>
	/// <param name="pType">界面类型.</param>
	/// <param name="pEquipmentindex">神兵id(当type是选择时有用).</param>
	public static View_EquipmentList openView_EquipmentList(int pEquipmentType = -1, View_EquipmentListType pType = View_EquipmentListType.Normal, 
	                                                        long pEquipmentindex = 0)
	{
		View_EquipmentList equipmentList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Equipments/View_EquipmentList/View_EquipmentList") as GameObject).GetComponent<View_EquipmentList>();
		equipmentList.initView_EquipmentList(pEquipmentType, pType, pEquipmentindex);
		return equipmentList;
	}

	/// <summary>
	/// 打开兵法界面.
	/// </summary>
	/// <returns>打开的兵法列表界面.</returns>
	/// <param name="pSkillType">兵法类型.</param>
	/// <param name="pType">界面类型.</param>
	/// <param name="pSkillIndex">兵法id(当type是选择时有用).</param>
	/// <param name="pMaskIDs">不显示的兵法的id(当type是选择或者回退时有用).</param>
	public static View_SkillList openView_SkillList(int pSkillType = -1, View_SkillListType pType = View_SkillListType.Normal, 
	                                                long pSkillIndex = 0, List<int> pMaskIDs = null)
	{
		// pMaskIDs defaults to null and is passed on unchanged; initView_SkillList decides how a
		// null list is treated.
		View_SkillList skillList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Skills/View_SkillList/View_SkillList") as GameObject).GetComponent<View_SkillList>();
		skillList.initView_SkillList(pSkillType, pType, pSkillIndex, pMaskIDs);
		return skillList;
	}

	//打开招将界面(其实是场景呢)
	public static void openView_HeroRecruit()
	{
		GameData.singleTon().cleanUpBattleState();
		// Recruitment opens by loading the qiujiang scene rather than adding a view, so nothing is
		// returned.
		GameData.singleTon().currentSceneMgr.loadScene("qiujiang");
	}
	//打开武将升星界面
	public static View_HeroStar openView_HeroStar()
	{
		View_HeroStar hero = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_HeroStar/View_HeroStar") as GameObject).GetComponent<View_HeroStar>();
		hero.initView();
		return hero;
	}
	//打开物品列表界面
	public static View_ItemList openView_ItemList()
	{
		View_ItemList itemList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Items/View_ItemList/View_ItemList") as GameObject).GetComponent<View_ItemList>();
		itemList.initView_ItemList();
		return itemList;
	}

	//打开聊天室
	public static BaseView openView_ChatList()
	{
		View_ChatList chatList = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Chat/View_ChatList") as GameObject).GetComponent<View_ChatList>();
		chatList.initView();
		return chatList;
	}
	//打开武将展示界面
	public static View_HeroShow openView_HeroShow(int pCurIndex, View_HeroShowType pType = View_HeroShowType.All)
	{
		View_HeroShow show = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Heroes/View_HeroShow/View_HeroShow") as GameObject).GetComponent<View_HeroShow>();
		show.initView_HeroShow(pCurIndex, pType);
		return show;
	}
	//打开武将参谋检查界面
	public static View_HeroCheck openView_HeroCheck(int pCurIndex)
	{
		View_HeroCheck show = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Heroes/View_HeroShow/View_HeroCheck") as GameObject).GetComponent<View_HeroCheck>();
		show.initView_HeroCheck(pCurIndex);
		return show;
	}
	//打开武将详细界面
	public static View_HeroDetail openView_HeroDetail(
		int pHeroID, 
		int pLevel, 
		HeroAttribute pAttribute, 
		string pLeftStr, 
		string pRightStr, 
		bool pShowFunc = true)
	{
		View_HeroDetail detail = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Heroes/View_HeroDetail/View_HeroDetail") as GameObject).GetComponent<View_HeroDetail>();
		detail.initView_HeroDetail(pHeroID, pLevel, pAttribute, pLeftStr, pRightStr, pShowFunc);
		return detail;
	}
	//打开神兵详细界面
	public static View_EquipmentDetail openView_EquipmentDetail(
		int pEquipmentID, 
		int pLevel, 
		int pRefineLevel,
		int pConsumeMoney,
		string pLeftStr, 
		string pRightStr,
		bool pShowLeftFunc = true, 
		bool pShowRightFunc = true)
	{
		View_EquipmentDetail detail = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Equipments/View_EquipmentDetail/View_EquipmentDetail") as GameObject).GetComponent<View_EquipmentDetail>();
		detail.initView_EquipmentDetail(pEquipmentID, pLevel, pRefineLevel, pConsumeMoney, pLeftStr, pRightStr, pShowLeftFunc, pShowRightFunc);
		return detail;
	}
	//打开兵法详细界面
	public static View_SkillDetail openView_SkillDetail(
		int pSkillID, 
		int pLevel, 
		string pLeftStr, 
		string pRightStr, 
		bool pShowLeftFunc = true, 
		bool pShowRightFunc = true)
	{
		View_SkillDetail detail = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Skills/View_SkillDetail/View_SkillDetail") as GameObject).GetComponent<View_SkillDetail>();
		detail.initView_SkillDetail(pSkillID, pLevel, pLeftStr, pRightStr, pShowLeftFunc, pShowRightFunc);
		return detail;
	}
	//打开物品详细界面
	public static View_ItemDetail openView_ItemDetail(
		string pName, 
		string pIcon, 
		string pDes, 
		int pCount)
	{
		View_ItemDetail detail = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Items/View_ItemDetail/View_ItemDetail") as GameObject).GetComponent<View_ItemDetail>();
		detail.initView_ItemDetail(pName, pIcon, pDes, pCount);
		return detail;
	}
	//打开武将分解界面
	public static View_HeroImpart openView_HeroImpart(int pHeroID)
	{
		View_HeroImpart impart = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Heroes/View_HeroImprove/View_HeroImpart") as GameObject).GetComponent<View_HeroImpart>();
		impart.initHeroImpartView(pHeroID);
		return impart;
	}
	//打开神兵改造界面
	public static View_EquipmentImprove openView_EquipmentImprove(long pEquipmentIndex)
	{
		View_EquipmentImprove improve = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Equipments/View_EquipmentImprove/View_EquipmentImprove") as GameObject).GetComponent<View_EquipmentImprove>();
		improve.initView_EquipmentImprove(pEquipmentIndex);
		return improve;
	}
	//打开兵法升级界面
	public static View_SkillUpgrade openView_SkillUpgrade(long pSkillIndex)
	{
		View_SkillUpgrade upgrade = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Skills/View_SkillImprove/View_SkillUpgrade") as GameObject).GetComponent<View_SkillUpgrade>();
		upgrade.initView_SkillUpgrade(pSkillIndex);
		return upgrade;
	}
	//打开将领选择界面
	public static View_HeroMultipleChoose openView_HeroMultipleChoose()
	{
		View_HeroMultipleChoose choose = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Heroes/View_HeroMultipleChoose/View_HeroMultipleChoose") as GameObject).GetComponent<View_HeroMultipleChoose>();
		choose.initView_HeroMultipleChoose();
		return choose;
	}
	//打开兵法选择界面
	public static View_SkillMultipleChoose openView_SkillMultipleChoose(
		List<long> pChoosedIndexes, 
		int pMaxNumber = 5)
	{
		View_SkillMultipleChoose choose = NGUITools.AddChild(uiRoot, Resources.Load("View_UI/View_Skills/View_SkillMultipleChoose/View_SkillMultipleChoose") as GameObject).GetComponent<View_SkillMultipleChoose>();
		choose.initView_SkillMultipleChoose(pChoosedIndexes, pMaxNumber);
		return choose;
	}
	
	//打开整编界面
	public static void openBoard()
	{
		// showArrange runs before armyMaster.showBoard. Unlike quickLinkToArmy, no views are
		// cleared and no battle state is cleaned here.
		GameData.singleTon().currentTopMgr.showArrange();
		GameData.singleTon().currentTopMgr.funcMgr.armyMaster.showBoard();
	}
	//打开行军场景-目的地
	public static void openDestination()
	{
		GameData.singleTon().cleanUpBattleState();
		// activityIndex is written before loadScene starts. openMerit, openVisitEmperor,
		// openDeclareWar and openCook repeat these steps with indices 1, 4, 5 and 6.
		GameData.singleTon().activityIndex = 0;
		GameData.singleTon().currentSceneMgr.loadScene("ActivityScene");
	}
	//打开行军场景-镇魂令
	public static void openMerit()
	{
        GameData.singleTon().cleanUpBattleState();
		GameData.singleTon().activityIndex = 1;
		GameData.singleTon().currentSceneMgr.loadScene("ActivityScene");
	}
	public static void openVisitEmperor()
	{
		GameData.singleTon().cleanUpBattleState();
		GameData.singleTon().activityIndex = 4;
		GameData.singleTon().currentSceneMgr.loadScene("ActivityScene");
	}
	public static void openDeclareWar()
	{
		GameData.singleTon().cleanUpBattleState();
		GameData.singleTon().activityIndex = 5;
		GameData.singleTon().currentSceneMgr.loadScene("ActivityScene");
	}
	//打开庖厨
	public static void openCook()
	{
		GameData.singleTon().cleanUpBattleState();
		GameData.singleTon().activityIndex = 6;
		GameData.singleTon().currentSceneMgr.loadScene("ActivityScene");
	}

	//清理界面(跳转时)
	public static void clearBeforeLink()
	{
		// Collects the BaseView components on active objects under uiRoot and destroys their game
		// objects. The list is taken before any new view is opened, so views opened later in the
		// same call are not in it and survive.
		BaseView[] objs = uiRoot.GetComponentsInChildren<BaseView>();
		foreach(BaseView bv in objs)
		{
			Destroy(bv.gameObject);
		}
	}
	//快速链接到整编(武将列表)
	public static void quickLinkToArmy()
	{
		// Outside the main scene the target is stored in curQuickLink and land_0 is loaded. Inside
		// it, existing views are cleared first, then battle state is cleaned and the arrange layer
		// is shown before funcMgr opens the target, so the opened view escapes clearBeforeLink.
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToArmy;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openBoard();
		}
	}
	
	//快速链接到武将列表
	public static void quickLinkToHeroSoul()
	{
		// Follows the same two paths as quickLinkToArmy; only the QuickLink value and the funcMgr
		// method differ.
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToHeroSoul;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openView_HeroListSoul();
		}
	}
	//快速链接到升级界面(武将列表)
	public static void quickLinkToHeroStar()
	{
		
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToHeroStar;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openHeroStarView();
		}
	}
	//快速链接到武将展示界面(武将列表)
	public static void quickLinkToHeroShow()
	{
		// In the main scene the hero detail opens at index 0.
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToHeroShow;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openHeroDetail(0);
		}
	}
	//快速链接到洗练(武将列表)
	public static void quickLinkToHeroTrain()
	{
		// In the main scene hero training opens at index 0.
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToHeroTrain;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openHeroTrain(0);
		}
	}
	//快速链接到神兵列表(神兵列表)
	public static void quickLinkToEquipment()
	{
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToEquipment;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openView_EquipmentList();
		}
	}
	//快速链接到兵法列表(兵法列表)
	public static void quickLinkToSkill()
	{
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToSkill;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openView_SkillList();
		}
	}
	//快速链接到竞技场
	public static void quickLinkToArena()
	{
		// Arena and treasure hunt show the map layer instead of the arrange layer before opening.
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToArena;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showMap();
			GameData.singleTon().currentTopMgr.funcMgr.openArenaListView();
		}
	}
	//快速链接到探宝
	public static void quickLinkToTreasureHunt()
	{
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToTreasureHunt;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showMap();
			GameData.singleTon().currentTopMgr.funcMgr.openTreasureHuntView();
		}
	}
	//快速链接到充值
	public static void quickLinkToCharge()
	{
		// Charge uses the arrange layer, like the hero, equipment and skill links.
		if(!GameData.singleTon().isInMain)
		{
			GameData.singleTon().curQuickLink = QuickLink.ToCharge;
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		else
		{
			clearBeforeLink();
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentTopMgr.showArrange();
			GameData.singleTon().currentTopMgr.funcMgr.openCharge();
		}
	}
	#endregion
	
	#region Methods_Buy
	// 显示快速购买金币界面.
	public static BuyOrderTipView ShowFastBuyOrderTipView(bool pWithTip = false)
	{
		// The buy popups share the tip pattern. pWithTip defaults to false for order and energy
		// but to true for the stage challenge and sweep popups.
		BuyOrderTipView buyView = NGUITools.AddChild(
			uiRoot, 
			Resources.Load("UI/PopViews/BuyTipViews/BuyOrderTipView") as GameObject).GetComponent<BuyOrderTipView>();
		buyView.initBuyOrderTipView(pWithTip);
		return buyView;
	}
	// 显示快速购买行动力界面.
	public static BuyEnergyTipView ShowFastBuyEnergyTipView(bool pWithTip = false)
	{
		BuyEnergyTipView buyView = NGUITools.AddChild(
			uiRoot, 
			Resources.Load("UI/PopViews/BuyTipViews/BuyEnergyTipView") as GameObject).GetComponent<BuyEnergyTipView>();
		buyView.initBuyEnergyTipView(pWithTip);
		return buyView;
	}
	// 显示快速购买关卡挑战次数界面.
	public static BuyStageChallengeTipView showBuyStageChallengeTipView(int pStageID, bool pWithTip = true)
	{
		// pStageID is forwarded to the init method together with pWithTip.
		BuyStageChallengeTipView buyView = NGUITools.AddChild(
			uiRoot,
		    Resources.Load("UI/PopViews/BuyTipViews/BuyStageChallengeTipView") as GameObject).GetComponent<BuyStageChallengeTipView>();
		buyView.initBuyStageChallengeTipView(pStageID, pWithTip);
		return buyView;
	}
	// 显示快速购买关卡扫荡次数界面.
	public static BuyStageSweepTipView showBuyStageSweepTipView(int pStageID, bool pWithTip = true)
	{
		BuyStageSweepTipView buyView = NGUITools.AddChild(
			uiRoot,
			Resources.Load("UI/PopViews/BuyTipViews/BuyStageSweepTipView") as GameObject).GetComponent<BuyStageSweepTipView>();
		buyView.initBuyStageSweepTipView(pStageID, pWithTip);
		return buyView;
	}
	#endregion

	#region Common Prefab
	public static GameObject ShowViewWithPrefab(string fileName)
	{
		GameObject result = NGUITools.AddChild(uiRoot, Resources.Load(fileName) as GameObject);
		// Generic prefab views are placed at z -3500, between the -3000 NewFunctionTipView uses
		// and the -4000 of ErrorView, with ReconnectionView further at -4100.
		result.transform.localPosition = new Vector3(0, 0, -3500);
		return result;
	}
	#endregion
}
