/*
 * Drives the main map screen's function bar: it opens pop-up views, hides or restores the map
 * while they are shown, and keeps notification and battle signs in step with game data.
 * checkStates sends server requests for boss, recruit, activity and chat data. The replies come
 * back through callbacks registered with GameData in OnEnable, which then toggle signs or start
 * countdowns. Recruit free-draw cooldowns count down in FixedUpdate. Chat polling uses a
 * background timer whose flag is picked up in Update. Most open methods first call Exitaddmoney,
 * then disable map input and hook the view's closeEvent to restore it.
 */
using UnityEngine;
using System.Timers;

public class FunctionManager : MonoBehaviour
{
	/// <summary>
	/// Click handlers whose Actbool flag is turned off while the add-money or shoot-reward panel is
	/// open and back on when it closes; treas and clicks are null-checked at every use, so they may
	/// be left unassigned.
	/// </summary>
	public ClickPlayAnimation clickPlayCom;
	public TreasureClicker treas;
	public LevelClicker clicks;
	public MapDragComponent mapDragCom;
	public LevelClicker levelClickerCom;
	public ArmyMaster armyMaster;
	public ChapterChoose chapterChooser;
	public GameObject chatTipPos;
	/// <summary>
	/// Signs are addressed by fixed index: battleSigns 0 to 4 belong to arena, treasure hunt,
	/// fight-through, boss and adventure, and notificationSigns 0 to 11 to the groups labelled in
	/// showNotificationSigns, with index 8 driven only by refreshTime.
	/// </summary>
	public GameObject[] functionButtons;
	public GameObject[] battleSigns;
	public GameObject[] notificationSigns;
	public GameObject map;
	public GameObject tree;
	public GameObject showedCharacters;
	
	// playerInfor:
	public GameObject wholeUI;
	/// <summary>
	/// Active exactly when enableUI was last called with false.
	/// </summary>
	public GameObject clickMask;
	
	public GameObject chargeButton;
	public GameObject vipButton;
	public GameObject AddMoneyObj;
	public GameObject ShootRewardUI;
	public GameObject Button_ShootReward;
	/// <summary>
	/// Remaining milliseconds of the low, medium and high recruit cooldowns; refreshTime clamps
	/// each at zero.
	/// </summary>
	private long lowTimeCounter;
	private long mediumTimeCounter;
	private long highTimeCounter;
	/// <summary>
	/// Milliseconds accumulated since the last refreshTime; each refresh resets it to zero.
	/// </summary>
	private long timer;
	/// <summary>
	/// True while a recruit countdown is running; set by recruitDetailBack and cleared once all
	/// three counters reach zero.
	/// </summary>
	private bool beginCount = false;

	/// <summary>
	/// System.Timers.Timer raises Elapsed on a thread-pool thread, so its handler only sets
	/// isTimeToRefreshChat and Update does the Unity-side work.
	/// </summary>
	private Timer chatRefreshTimer;
	private bool isTimeToRefreshChat = false;
	/// <summary>
	/// Set when a notify reply reports new messages, so that only the list reply requested for that
	/// reason pops a chat tip.
	/// </summary>
	private bool needShowChatTip = false;

	void Awake()
	{
		// Starts hidden; AddMoney shows it.
		AddMoneyObj.SetActive (false);
	}
    
	// Use this for initialization
	void Start () {
        // YuanMen reads the shoot-reward check data five seconds after Start rather than at once.
        Invoke("YuanMen", 5f);
	}

	private void YuanMen()
	{
		// Hides the shoot-reward button when the check data is absent or reports the activity
		// closed; nothing here shows it again.
		if (GameData.singleTon().activityShootRewardCheckData == null || !GameData.singleTon().activityShootRewardCheckData.isOpen)
		{
			Button_ShootReward.SetActive(false);
		}
	}

	void OnEnable () {
		// Callbacks are registered on enable and removed on disable, so replies arriving while
		// this component is disabled are not handled here.
		GameData.singleTon().registerEvent(CommandName.chatListData, showChatTip);
		GameData.singleTon().registerEvent(CommandName.chatNotifyData, chatNotifyBack);
		GameData.singleTon().registerEvent(CommandName.heroRecruitStateData, recruitDetailBack);
		GameData.singleTon().registerEvent(CommandName.bossCheckData, checkBossBack);
	}

	void OnDisable () {
		GameData.singleTon().unregisterEvent(CommandName.chatListData, showChatTip);
		GameData.singleTon().unregisterEvent(CommandName.chatNotifyData, chatNotifyBack);
		GameData.singleTon().unregisterEvent(CommandName.heroRecruitStateData, recruitDetailBack);
		GameData.singleTon().unregisterEvent(CommandName.bossCheckData, checkBossBack);
	}

	void OnDestroy () {
		// The timer runs independently of the GameObject, so it is stopped and released here; it
		// is null if checkChat never ran.
		if (chatRefreshTimer != null) {
			chatRefreshTimer.Stop();
			chatRefreshTimer.Close();
		}
	}

	private void checkFirstCharge () {
		// Exactly one of the first-charge and VIP buttons is shown, depending on hasFirstCharged.
		chargeButton.SetActive(!GameData.singleTon().playerData.hasFirstCharged);
		vipButton.SetActive(GameData.singleTon().playerData.hasFirstCharged);
	}

	public void checkStates () {
		// Sends requests and sets buttons from cached data; signs that depend on the replies are
		// updated later by the registered callbacks.
		checkBoss();
		checkRecruit();
		checkActivity();
		checkChat();
		checkFunctionButtonShow();
		checkFirstCharge();
	}

	public void checkBoss () {
		BossDataRequester.requestBossCheckData();
	}

	private void checkBossBack () {
		// Boss sign follows the reply's isActive flag; openBoss hides it again.
		battleSigns[3].SetActive(GameData.singleTon().bossCheckData.isActive);
	}

	private void checkRecruit () {
		HeroDataRequester.requestHeroRecruiteStateData();
	}

	void FixedUpdate () {
		if (beginCount) {
			// Truncates each step to whole milliseconds; with a 0.02 s step, 20 is added per call,
			// so refreshTime runs about every 50 calls.
			timer += (int)(Time.deltaTime * 1000);
			if(timer >= 1000){
				refreshTime();
			}
		}
	}

	void refreshTime () {
		// Subtracts elapsed time and clamps at zero, e.g. a low cooldown of 2500 ms becomes 1500,
		// then 500, then 0 over three refreshes.
		lowTimeCounter -= timer;
		lowTimeCounter = lowTimeCounter <= 0 ? 0 : lowTimeCounter;
		mediumTimeCounter -= timer;
		mediumTimeCounter = mediumTimeCounter <= 0 ? 0 : mediumTimeCounter;
		highTimeCounter -= timer;
		highTimeCounter = highTimeCounter <= 0 ? 0 : highTimeCounter;
		timer = 0;

		// Counting stops once all three cooldowns are done; recruitDetailBack restarts it.
		if (lowTimeCounter == 0 && mediumTimeCounter == 0 && highTimeCounter == 0) {
			beginCount = false;
		}

		HeroRecruitStateData recruitData = GameData.singleTon().heroRecruitStateData;
		// && binds tighter than ||, so sign 8 lights when any tier has free draws left and its own
		// cooldown is over, e.g. mediumFreeCount 1 with mediumTimeCounter 0.
		if(recruitData.lowFreeCount > 0 && lowTimeCounter == 0 ||
		   recruitData.mediumFreeCount > 0 && mediumTimeCounter == 0 ||
		   recruitData.highFreeCount > 0 && highTimeCounter == 0){
			notificationSigns[8].SetActive(true);
		} else {
			notificationSigns[8].SetActive(false);
		}
	}

	private void recruitDetailBack () {
		// Loads the three cooldowns from the latest recruit state and refreshes at once, so sign 8
		// is correct without waiting for the next full second.
		beginCount = true;
		
		HeroRecruitStateData recruitData = GameData.singleTon().heroRecruitStateData;
		lowTimeCounter = recruitData.lowTimeCD;
		mediumTimeCounter = recruitData.mediumTimeCD;
		highTimeCounter = recruitData.highTimeCD;
		refreshTime();
	}

	private void checkActivity () {
		// These only send requests; checkFunctionButtonShow null-checks
		// activityCumulationLoginCheckData because it may not have arrived yet.
		ActivityCumulationLoginCheckDataHandler.requestActivityCumulationLoginCheckData();
		ActivityVisitEmperorCheckDataHandler.requestActivityVisitEmperorCheckData();
		ActivityDeclareWarCheckDataHandler.requestActivityDeclareWarCheckData();
		ActivityCookCheckDataHandler.requestActivityCookCheckData();
		ActivityGoldTreeCheckDataHandler.requestActivityGoldTreeCheckData();
		ActivityShootRewardCheckDataHandler.requestActivityShootRewardCheckData();
	}

	private void checkChat () {
		// Polls every 30000 ms, repeating because AutoReset is true; the first notify request is
		// sent directly below instead of waiting for the timer.
		chatRefreshTimer = new Timer(30000);
		chatRefreshTimer.Elapsed += (object sender, ElapsedEventArgs e) => {
			isTimeToRefreshChat = true;
		};
		chatRefreshTimer.AutoReset = true;
		chatRefreshTimer.Start();

		ChatDataRequester.requestChatNotifyData();
	}

	void Update () {
		// Consumes the flag set on the timer thread, so the request is made from Unity's main
		// thread.
		if (isTimeToRefreshChat) {
			isTimeToRefreshChat = false;
			ChatDataRequester.requestChatNotifyData();
		}
	}

	void chatNotifyBack () {
		// A positive newCount both arms needShowChatTip and asks for the chat list, whose reply
		// reaches showChatTip.
		if (GameData.singleTon().chatNotifyData.newCount > 0) {
			needShowChatTip = true;
			ChatDataRequester.requestChatListData();
		}
	}

	void showChatTip () {
		if (!needShowChatTip)
			return;
		needShowChatTip = false;

		// Uses the last entry of chatItems.
		ChatItem item = GameData.singleTon().chatItems[GameData.singleTon().chatItems.Count - 1];

		// Instantiates the tip prefab from Resources under chatTipPos and fills it with
		// "sender:content".
		View_ChatTip t = NGUITools.AddChild(chatTipPos, Resources.Load("View_UI/View_Chat/View_ChatTip") as GameObject).GetComponent<View_ChatTip>();
		t.initView_ChatTip(item.senderName + ":" + item.content);
	}

	public void enableMap () {
		// Restoring the full map also re-requests player data.
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerData);
		mapDragCom.enabled = true;
		levelClickerCom.enabled = true;
		map.SetActive(true);
		tree.SetActive(true);
		showedCharacters.SetActive(true);
	}

	public void disableMap () {
		mapDragCom.enabled = false;
		levelClickerCom.enabled = false;
		map.SetActive(false);
		tree.SetActive(false);
		showedCharacters.SetActive(false);
	}

	public void enableMapExceptPic () {
		// Like enableMap but leaves the map and tree objects untouched, and closes the add-money
		// panel first.
		Exitaddmoney();
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerData);
		mapDragCom.enabled = true;
		levelClickerCom.enabled = true;
		showedCharacters.SetActive(true);
	}
	
	public void disableMapExceptPic () {
		Exitaddmoney();
		mapDragCom.enabled = false;
		levelClickerCom.enabled = false;
		showedCharacters.SetActive(false);
	}

	public void enableExceptTree () {
		// Same steps as enableMapExceptPic without Exitaddmoney; the dialogs opened with
		// disableExceptTree restore through this.
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerData);
		mapDragCom.enabled = true;
		levelClickerCom.enabled = true;
		showedCharacters.SetActive(true);
	}

	public void disableExceptTree () {
		mapDragCom.enabled = false;
		levelClickerCom.enabled = false;
		showedCharacters.SetActive(false);
	}

	public void enableUI(bool pEnable)
	{
		Exitaddmoney();
		// clickMask is the inverse of pEnable: enableUI(false) shows the mask.
		clickMask.SetActive(!pEnable);
	}

	/// <summary>
	/// Recomputes every notification sign from GameData except sign 8, which refreshTime owns;
	/// showNotificationSigns_YuanMen repeats this without calling Exitaddmoney.
	/// </summary>
	public void showNotificationSigns () {
		Exitaddmoney();
		// chat
		if(GameData.singleTon().hasNewChat){
			notificationSigns[0].SetActive(true);
		} else {
			notificationSigns[0].SetActive(false);
		}
		// mail
		if((GameData.singleTon().mailNotifyData != null && GameData.singleTon().mailNotifyData.unReadCount > 0)
		   || (GameData.singleTon().playerMailData != null && PlayerMailData.hasRewardMail())){
			notificationSigns[1].SetActive(true);
		} else {
			notificationSigns[1].SetActive(false);
		}
		// hero
		if(PlayerHeroData.hasNew() || PlayerHeroSoulData.hasNew()){
			notificationSigns[2].SetActive(true);
		} else {
			notificationSigns[2].SetActive(false);
		}
		// equipment
		if(PlayerEquipmentData.hasNew()){
			notificationSigns[3].SetActive(true);
		} else {
			notificationSigns[3].SetActive(false);
		}
		// skill
		if(PlayerSkillData.hasNew()){
			notificationSigns[4].SetActive(true);
		} else {
			notificationSigns[4].SetActive(false);
		}
		// item
		if(PlayerItemData.hasNew()){
			notificationSigns[5].SetActive(true);
		} else {
			notificationSigns[5].SetActive(false);
		}
		// task
		if(PlayerTaskData.hasNew(TaskShowType.stageTask) || PlayerTaskData.hasNew(TaskShowType.dataTask)
		   || GameData.singleTon().hasVisitTime
		   || GameData.singleTon().hasWarToDeclare
		   || GameData.singleTon().hasMoreWine
		   || GameData.singleTon().hasShakeTime
		   || GameData.singleTon().hasShootTime ){
			notificationSigns[6].SetActive(true);
		} else {
			notificationSigns[6].SetActive(false);
		}
		// arrange
		if(GameData.singleTon().arrangeData != null && ArrangeData.hasNew()){
			notificationSigns[7].SetActive(true);
		} else {
			notificationSigns[7].SetActive(false);
		}
		// giftgoods
		if (GameData.singleTon().giftGoodsData != null && GiftGoodsData.hasNew()) {
			notificationSigns[9].SetActive(true);
		} else {
			notificationSigns[9].SetActive(false);
		}
		// login
		if(GameData.singleTon().hasLoginReward){
			notificationSigns[10].SetActive(true);
		} else {
			notificationSigns[10].SetActive(false);
		}
		// daily mission
		if (PlayerTaskData.hasNew(TaskShowType.dailyTask)) {
			notificationSigns[11].SetActive(true);
		} else {
			notificationSigns[11].SetActive(false);
		}
	}


	public void showNotificationSigns_YuanMen()
	{
		// chat
		if(GameData.singleTon().hasNewChat){
			notificationSigns[0].SetActive(true);
		} else {
			notificationSigns[0].SetActive(false);
		}
		// mail
		if((GameData.singleTon().mailNotifyData != null && GameData.singleTon().mailNotifyData.unReadCount > 0)
		   || (GameData.singleTon().playerMailData != null && PlayerMailData.hasRewardMail())){
			notificationSigns[1].SetActive(true);
		} else {
			notificationSigns[1].SetActive(false);
		}
		// hero
		if(PlayerHeroData.hasNew() || PlayerHeroSoulData.hasNew()){
			notificationSigns[2].SetActive(true);
		} else {
			notificationSigns[2].SetActive(false);
		}
		// equipment
		if(PlayerEquipmentData.hasNew()){
			notificationSigns[3].SetActive(true);
		} else {
			notificationSigns[3].SetActive(false);
		}
		// skill
		if(PlayerSkillData.hasNew()){
			notificationSigns[4].SetActive(true);
		} else {
			notificationSigns[4].SetActive(false);
		}
		// item
		if(PlayerItemData.hasNew()){
			notificationSigns[5].SetActive(true);
		} else {
			notificationSigns[5].SetActive(false);
		}
		// task
		if(PlayerTaskData.hasNew(TaskShowType.stageTask) || PlayerTaskData.hasNew(TaskShowType.dataTask)
		   || GameData.singleTon().hasVisitTime
		   || GameData.singleTon().hasWarToDeclare
		   || GameData.singleTon().hasMoreWine
		   || GameData.singleTon().hasShakeTime
		   || GameData.singleTon().hasShootTime ){
			notificationSigns[6].SetActive(true);
		} else {
			notificationSigns[6].SetActive(false);
		}
		// arrange
		if(GameData.singleTon().arrangeData != null && ArrangeData.hasNew()){
			notificationSigns[7].SetActive(true);
		} else {
			notificationSigns[7].SetActive(false);
		}
		// giftgoods
		if (GameData.singleTon().giftGoodsData != null && GiftGoodsData.hasNew()) {
			notificationSigns[9].SetActive(true);
		} else {
			notificationSigns[9].SetActive(false);
		}
		// login
		if(GameData.singleTon().hasLoginReward){
			notificationSigns[10].SetActive(true);
		} else {
			notificationSigns[10].SetActive(false);
		}
		// daily mission
		if (PlayerTaskData.hasNew(TaskShowType.dailyTask)) {
			notificationSigns[11].SetActive(true);
		} else {
			notificationSigns[11].SetActive(false);
		}
	}

	public void checkFunctionButtonShow () {
		// Button 0 shows for any non-negative level, button 1 from level 15, and button 2 while
		// cumulative-login data exists and is not over.
		functionButtons[0].SetActive(GameData.singleTon().playerData.playerLevel >= 0);
		functionButtons[1].SetActive(GameData.singleTon().playerData.playerLevel >= 15);
		functionButtons[2].SetActive(GameData.singleTon().activityCumulationLoginCheckData != null && !ActivityCumulationLoginCheckData.isOver());
	}

	void openDetail () {
		Exitaddmoney();
		disableMap();
		// The map stays hidden until the glory list raises closeEvent.
		View_GloryList view = PopViewManager.openView_GloryList();
		view.closeEvent += enableMap;
	}


	public void openChapter (string pChapterStr) {
		Exitaddmoney();
		// int.Parse throws FormatException if pChapterStr is not an integer.
		int pChapter = int.Parse(pChapterStr);
		chapterChooser.chooseChapter(pChapter);
	}
    
	public void openArenaListView () {
		Exitaddmoney();
		// Stores 1 under keyNamePrefix plus this sign's index (0) and hides that battle sign; the
		// methods below repeat this for indices 1 to 4.
		PlayerPrefs.SetInt(GameData.singleTon().keyNamePrefix + 0, 1);
		battleSigns[0].SetActive(false);
		disableMap();
		BaseView view = PopViewManager.openView_ArenaList();
		view.closeEvent += enableMap;
	}
	
	public void openTreasureHuntView () {
		Exitaddmoney();
		PlayerPrefs.SetInt(GameData.singleTon().keyNamePrefix + 1, 1);
		battleSigns[1].SetActive(false);
		disableMap();
		BaseView view = PopViewManager.openView_TreasureHunt();
		view.closeEvent += enableMap;
	}
	
	public void openFightThrough () {
		Exitaddmoney();
		PlayerPrefs.SetInt(GameData.singleTon().keyNamePrefix + 2, 1);
		battleSigns[2].SetActive(false);
		// Unlike arena and treasure hunt, the map is left enabled here.
		PopViewManager.openFightThrough();
	}
	
	public void openBoss () {
		Exitaddmoney();
		PlayerPrefs.SetInt(GameData.singleTon().keyNamePrefix + 3, 1);
		battleSigns[3].SetActive(false);
		PopViewManager.openBoss();
	}

	// open advanture view
	public void openAdvanture() {
		Exitaddmoney();
		PlayerPrefs.SetInt(GameData.singleTon().keyNamePrefix + 4, 1);
		battleSigns[4].SetActive(false);
		disableExceptTree();
		// Adventure only shows a localized not-available message; map input stays off until that
		// message closes.
		BaseView tmp = PopViewManager.showError (true, Localization.instance.Get ("Battle_AdvantrueNotAvailable"), false, false);
		tmp.closeEvent += enableExceptTree;
	}
	
	public void openHeroDetail(int pIndex){
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_HeroShow(pIndex, View_HeroShowType.Army);
		subView.closeEvent += enableMap;

		// With the guide active, its target follows the opened view and is set back to this object
		// when the view closes.
		if (GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget = subView.gameObject;
			subView.closeEvent += CloseHeroDetail;
		}
	}
		
	public void openHeroTrain(int pIndex){
		Exitaddmoney();
		disableMap();
		View_HeroShow view = PopViewManager.openView_HeroShow(pIndex, View_HeroShowType.Army) as View_HeroShow;
		// Same hero view as openHeroDetail but switched to tab 2, without the guide hookup.
		view.tabView.setChoosedTab(2, false);
		view.closeEvent += enableMap;
	}
	
	
	void CloseHeroDetail () {
		Exitaddmoney();
		GuideMananger.Instance.ActionTarget = gameObject;
	}

	public void openHeroDetailAtStr(string sIndex){
		Exitaddmoney();
		// Forwards the parsed index to openHeroDetail, which calls Exitaddmoney again.
		int pIndex = int.Parse(sIndex);
		openHeroDetail(pIndex);

	}

	public void openSettingView () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_Settings();
		subView.closeEvent += enableMap;
	}
	
	public void openMailView () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_MailList();
		subView.closeEvent += enableMap;
	}
	
	public void openView_HeroList () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_HeroList(View_HeroListType.Normal, 0);
		subView.closeEvent += enableMap;

		if (GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget = subView.gameObject;
			subView.closeEvent += CloseHeroListCallback;
		}
	}

	public void openView_HeroListSoul () {
		Exitaddmoney();
		disableMap();
		View_HeroList subView = PopViewManager.openView_HeroList(View_HeroListType.Normal, 0);
		// Same as openView_HeroList but switched to tab 1.
		subView.tabView.setChoosedTab(1, false);
		subView.closeEvent += enableMap;

		if (GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget = subView.gameObject;
			subView.closeEvent += CloseHeroListCallback;
		}
	}

	void CloseHeroListCallback () {
		Exitaddmoney();
		GuideMananger.Instance.ActionTarget = gameObject;
	}
	
	public void openView_EquipmentList () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_EquipmentList(-1, View_EquipmentListType.Normal, 0);
		subView.closeEvent += enableMap;
	}
	
	public void openView_SkillList () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_SkillList(-1, View_SkillListType.Normal, 0, null);
		subView.closeEvent += enableMap;
	}

	public void openHeroRecruitView () {
		Exitaddmoney();
		PopViewManager.openView_HeroRecruit();
	}

	// star
	public void openHeroStarView()
	{
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_HeroStar();
		subView.closeEvent += enableMap;
	}

	// item
	public void openView_ItemList () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_ItemList();
		subView.closeEvent += enableMap;
	}

	// chat
	public void openView_ChatList () {
		Exitaddmoney();
		// Chat polling pauses while the chat list is open and restarts through the view's
		// closeEvent.
		if (chatRefreshTimer != null) {
			chatRefreshTimer.Stop();
		}
		disableExceptTree();
		BaseView subView = PopViewManager.openView_ChatList();
		subView.closeEvent += enableExceptTree;
		if (chatRefreshTimer != null) {
			subView.closeEvent += chatRefreshTimer.Start;
		}
	}

	// daily mission
	public void openView_DailyTaskList ()
	{
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_DailyTaskList();
		subView.closeEvent += enableMap;
	}

	public void openAnnounceList () {
		Exitaddmoney();
		disableExceptTree();
		BaseView subView = PopViewManager.openView_AnnounceList();
		subView.closeEvent += enableExceptTree;
	}

	public void openShopList () {
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_ShopList();
		subView.closeEvent += enableMap;
	}

	// login
	public void openLoginReward()
	{
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_LoginRewardList();
		subView.closeEvent += enableMap;
	}
	
	public void openBoard () {
		Exitaddmoney();
		// Only the tree is made visible; the map keeps its current state.
		tree.SetActive(true);
		PopViewManager.openBoard();
	}

	public void openVisitEmperor () {
		Exitaddmoney();
		PopViewManager.openVisitEmperor();
	}

	public void openDeclareWar () {
		Exitaddmoney();
		PopViewManager.openDeclareWar();
	}

	public void openCook () {
		Exitaddmoney();
		PopViewManager.openCook();
	}

	public void openCharge () {
		Exitaddmoney();
		disableMap();
		BaseView recharge = PopViewManager.openView_Recharge();
		recharge.closeEvent += enableMap;
	}

	public void openVIP(){
		Exitaddmoney();
		disableMap();
		BaseView subView = PopViewManager.openView_Vip();
		subView.closeEvent += enableMap;
	}

	public void openBuyEnergy () {
		Exitaddmoney();
		disableExceptTree();
		BaseView subView = PopViewManager.ShowFastBuyEnergyTipView(false);
		subView.closeEvent += enableExceptTree;
	}

	public void openBuyOrder () {
		Exitaddmoney();
		disableExceptTree();
		BaseView subView = PopViewManager.ShowFastBuyOrderTipView(false);
		subView.closeEvent += enableExceptTree;
	}
	/// <summary>
	/// Turns off Actbool on the click handlers and shows the add-money panel; Exitaddmoney reverses
	/// both.
	/// </summary>
	void AddMoney ()
	{
		clickPlayCom.Actbool = false;
		if (treas) treas.Actbool = false;
		if (clicks) clicks.Actbool = false;
		AddMoneyObj.SetActive (true);
		AddMoneyObj.GetComponent<AddMoneySrc> ().SetBackSize();
	}


	public void Exitaddmoney()
	{
		// Called at the start of most open methods, so opening a view closes the add-money panel
		// and re-enables clicks.
		clickPlayCom.Actbool = true;
		if (treas) treas.Actbool = true;
		if (clicks) clicks.Actbool = true;
		AddMoneyObj.SetActive(false);
	}

	//圆门活动
	void openShootReward()
	{
		clickPlayCom.Actbool = false;
		if (treas) treas.Actbool = false;
		if (clicks) clicks.Actbool = false;
		ShootRewardUI.SetActive(true);
	}

	/// <summary>
	/// Reverses openShootReward; the open methods do not call it, so the shoot-reward panel stays
	/// until this runs.
	/// </summary>
	public void ExitShootReward()
	{
		clickPlayCom.Actbool = true;
		if (treas) treas.Actbool = true;
		if (clicks) clicks.Actbool = true;
		ShootRewardUI.SetActive(false);
	}
}
