/*
 * Holds the client's one shared game state and its one server connection, and it turns server
 * replies into work on the main thread. The first GameData instance becomes the static instance,
 * survives scene loads, and is replaced by any later one. Outgoing requests go through sendJSON to
 * the socket. Incoming text is queued by receiveJSON and drained by Update, one message per frame,
 * into parseJsonData. parseJsonData either shows an error or creates a handler chosen by command
 * number. Connection results and heartbeat timing are kept as flags that Update checks each frame,
 * so connect, fail and resume paths only act on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Callback shapes used as events across the game; only EventWithNoArgs and EventWithInt are used
/// in this class.
/// </summary>
public delegate void EventWithNoArgs();
public delegate void EventWithString(string pStr);
public delegate void EventWithMutiString(string pStr1, string pStr2);
public delegate void EventWithInt(int pInt);
public delegate void EventWithObject(object pObj);
public delegate void EventWithScrollView(UIScrollView pScrollView);
public delegate void EventWithIntInt(int pInt1, int pInt2);

/// <summary>
/// MonoBehaviour that also acts as the socket's listener: the socket reports received text and
/// connection results back through receiveJSON, finishConnection, failedConnection and timeOut.
/// </summary>
public class GameData : MonoBehaviour, SocketClassListener
{
    /// <summary>
    /// Static instance returned by singleTon(); Awake points it at the newest GameData and destroys
    /// the object of the previous one.
    /// </summary>
    static GameData _gameData;
    /// <summary>
    /// Current connection, or null when none is open; every close path also sets it to null so a
    /// later connectNetwork starts a fresh socket.
    /// </summary>
    private SocketClass socket;

    [SerializeField]
    public GameChannel gameChannel;
    [SerializeField]
    public GamePlatform gamePlatform;

    [SerializeField]
    public string gameVersion;

    [HideInInspector]
    public string loadingPicName;

    /// <summary>
    /// Server address and port read by connectNetwork; they must be set before connecting.
    /// </summary>
    [HideInInspector]
    public string ipAdd;

    [HideInInspector]
    public int port;

    [HideInInspector]
    public string username;

    [HideInInspector]
    public int serverID;

    [HideInInspector]
    public string serverName;

    [HideInInspector]
    public string RandomName;

    /// <summary>
    /// JSON text describing the device, built once in Awake.
    /// </summary>
    [HideInInspector]
    public string sysInformation;

    /// <summary>
    /// Set by finishConnection and cleared by Update after it raises finishConnectionEvent, so each
    /// successful connect is handled exactly once on the main thread.
    /// </summary>
    [HideInInspector]
    public bool isConnectionSucceed = false;

    /// <summary>
    /// Set by failedConnection and timeOut and cleared by Update, which then either reconnects
    /// automatically or shows the reconnect prompt.
    /// </summary>
    [HideInInspector]
    public bool isConnectionFailed = false;

    [HideInInspector]
    public bool isConnectionBroken = false;

    /// <summary>
    /// OnApplicationPause does nothing until this is true, and showReconnect shows a cannot-login
    /// error instead of a reconnect prompt while it is false.
    /// </summary>
    [HideInInspector]
    public bool hasLogined = false;

    /// <summary>
    /// When true, a successful connection immediately requests login data again.
    /// </summary>
    [HideInInspector]
    public bool isReLogin = false;

    [HideInInspector]
    public bool isInReloginScene = false;

    /// <summary>
    /// Set when the app resumes after login; it changes what the next connection failure does,
    /// turning it into an automatic reconnect with isAutoLogin and isReLogin set.
    /// </summary>
    [HideInInspector]
    public bool isAppAwake = false;

    [HideInInspector]
    public bool isAutoLogin = false;

    [HideInInspector]
    public bool isSignIn = false;

    [HideInInspector]
    public bool isReplay = false;

    [HideInInspector]
    public bool isInMain = false;

    [HideInInspector]
    public bool isInGame = false;

    [HideInInspector]
    public bool isCurStagePassed;

    [HideInInspector]
    public bool isInMap = false;

    [HideInInspector]
    public bool isSweeping = false;

    [HideInInspector]
    public bool isInActivity = false;

    [HideInInspector]
    public bool isCheckPlayer = false;

    [HideInInspector]
    public bool isShoping = false;

    /// <summary>
    /// Once true, sendJSON drops every request and Update stops entirely, so no more messages are
    /// parsed; only parseJsonData sets it, for command 99 or 100.
    /// </summary>
    [HideInInspector]
    public bool isDead = false;

    /// <summary>
    /// Cleared each time a heartbeat is sent; Update keeps sending heartbeats only while it is
    /// true, and drops the connection if it stays false for 25 seconds.
    /// </summary>
    [HideInInspector]
    public bool isConnected = false;

    /// <summary>
    /// Starts at -1, which is outside the range of list indexes, like equipSlot below.
    /// </summary>
    [HideInInspector]
    public int currentHuntIndex = -1;

    [HideInInspector]
    public bool focusChapter;
    
    [HideInInspector]
    public bool isInArena;

    [HideInInspector]
    public bool isTreasureHunt;

    [HideInInspector]
    public bool isFightingThrough;

    [HideInInspector]
    public int curChapter;

    [HideInInspector]
    public int curStage;

    [HideInInspector]
    public int curStage_JingYing;

    [HideInInspector]
    public string curStageName;

    //擂台特殊

    [HideInInspector]
    public bool isTakingReward;

    [HideInInspector]
    public bool isTreasureRob;

    [HideInInspector]
    public bool isRobbingNPC;

    [HideInInspector]
    public bool isRobbingPlayer;

    [HideInInspector]
    public FightThroughManager fightThroughMgr;

	[HideInInspector]
	public bool isOnTheWay = false;
	
	[HideInInspector]
	public int currentStop;
	
	[HideInInspector]
	public float adjustment = 0f;

    [HideInInspector]
    public float fightThroughZOffset = -20;

    [HideInInspector]
    public bool fightLost;

    [HideInInspector]
    public int challengeType;

    [HideInInspector]
    public int buyGoodsId;

    [HideInInspector]
    public int equipSlot = -1;

    [HideInInspector]
    public bool hasLoginReward;

    [HideInInspector]
    public bool hasVisitTime;

    [HideInInspector]
    public bool hasWarToDeclare;

    [HideInInspector]
    public bool hasMoreWine;

    [HideInInspector]
    public bool hasShakeTime;

    [HideInInspector]
    public bool hasShootTime;

    [HideInInspector]
    public bool isShooting;

    [HideInInspector]
    public QuickLink curQuickLink;

    [HideInInspector]
    public bool isFromQuickLink;

    [HideInInspector]
    public int activityIndex;

    [HideInInspector]
    public string keyNamePrefix;

    [HideInInspector]
    public string GuideUpdateJsonStr;

    /***************五十人活动********************/
    [HideInInspector]
    public List<PlayerTask> gametasks = new List<PlayerTask>();

    public ArrayList roles;

    [HideInInspector]
    public TopManager currentTopMgr;

    [HideInInspector]
    public GameLogic currentGame;

    [HideInInspector]
    public ActivityManager currentActivityMgr;

    [HideInInspector]
    public CharacterManager currentCharacterMgr;

    [HideInInspector]
    public SkillManager currentSkillMgr;

    public SoundManager currentSoundMgr;

    public SceneManager currentSceneMgr;

    [HideInInspector]
    public bool LoadLevel = false;

    [HideInInspector]
    public int _index;
    [HideInInspector]
    public int HeroRebirth;
    [HideInInspector]
    public string _inputusername;
    [HideInInspector]
    public string _inputpassword;
    [HideInInspector]
    public string _logintype;

    [HideInInspector]
    public GameObject stateShowerBox;
    [HideInInspector]
    public GameObject effectBox;
    [HideInInspector]
    public GameObject jumpTextBox;

    public ArrayList battleRewards;

    [HideInInspector]
    public bool hasNewChat = false;

    public List<ChatItem> chatItems;

    #region Other App Event

    public event EventWithNoArgs finishConnectionEvent;
    public event EventWithInt UpgradeLvEvent;

    #endregion


    /// <summary>
    /// Heartbeat state: isHeartbeat turns the timer in Update on or off, and heartbeatTime counts
    /// seconds since the last heartbeat request.
    /// </summary>
    private bool isHeartbeat = false;
    float heartbeatTime = 0;
    /// <summary>
    /// First-in-first-out queue of raw server messages; it is filled by receiveJSON and drained by
    /// Update, and both lock it.
    /// </summary>
    private List<string> jsonDataList;
    /// <summary>
    /// Callbacks for each command number, added with registerEvent and run by callEvent. A list
    /// that becomes empty stays in the dictionary.
    /// </summary>
    private Dictionary<int, List<EventWithNoArgs>> eventList;


    #region Data Section

    public ServerLoginData serverLoginData;
    public ServerRegisterData serverRegisterData;
    public ServerListData serverListData;
    public ServerCertificationData serverCertificationData;

    public LoginData loginData;
    public HeartBeatData heartBeatData;
    public UpgradeLevelData upgradeLevelData;
    public CheckPlayerData checkPlayerData;
    public PrototypeVersionData prototypeVersionData;

    public StagePrototype stagePrototype;
    public HeroPrototype heroPrototype;
    public EquipmentPrototype equipmentPrototype;
    public SkillPrototype skillPrototype;
    public RelationshipPrototype relationshipPrototype;
    public ExpPrototype expPrototype;
    public ItemPrototype itemPrototype;
    public PrestigePrototype prestigePrototype;
    public RefineMaterialPrototype refineMaterialPrototype;
    public PiecePrototype piecePrototype;
    public TreasurePrototype treasurePrototype;
    public ArtOfWarPrototype artOfWarPrototype;
    public HeroSoulPrototype heroSoulPrototype;
    public EnhanceConsumePrototype enhanceConsumePrototype;
    public ConsumedItemPrototype consumedItemPrototype;
    public RefineExpPrototype refineExpPrototype;
    public MantraPrototype mantraPrototype;
    public BreachValuePrototype breachValuePrototype;
    public TipPrototype tipPrototype;
    public FunctionConditionPrototype functionConditionPrototype;
    public VipPrototype vipPrototype;
    public GloryPrototype gloryPrototype;
    public TaskPrototype taskPrototype;
    public StateCodePrototype stateCodePrototype;
    public CumulationLoginPrototype cumulationLoginPrototype;

    public ArrangeData arrangeData;
    public SwitchSeatsData switchSeatsData;

    public PlayerData playerData;
    public PlayerContributionData playerContributionData;
    public PlayerMantraData playerMantraData;
    public PlayerGloryData playerGloryData;
    public PlayerStageData playerStageData;
    public PlayerHeroData playerHeroData;
    public PlayerHeroSoulData playerHeroSoulData;
    public PlayerEquipmentData playerEquipmentData;
    public PlayerSkillData playerSkillData;
    public PlayerPieceData playerPieceData;
    public PlayerItemData playerItemData;
    public PlayerMailData playerMailData;
    public PlayerTaskData playerTaskData;

    public HeroAddData heroAddData;
    public HeroChangeData heroChangeData;
    public HeroTrainProcessData heroTrainProcessData;
    public HeroTrainResultData heroTrainResultData;
    public HeroImpartProcessData heroImpartProcessData;
    public HeroImpartResultData heroImpartResultData;
    public HeroRecruitExcuteData heroRecruitExcuteData;
    public HeroRecruitStateData heroRecruitStateData;
    public HeroComposeData heroComposeData;
    public HeroBreachData heroBreachData;
    public HeroDecomposeData heroDecomposeData;
    public HeroReincarnateCheckData heroReincarnateCheckData;
    public HeroReincarnateExcuteData heroReincarnateExcuteData;

    public EquipmentUpdateData equipmentUpdateData;
    public EquipmentAddData equipmentAddData;
    public EquipmentChangeData equipmentChangeData;
    public EquipmentUnloadData equipmentUnloadData;
    public EquipmentEnhanceData equipmentEnhanceData;
    public EquipmentRefineData equipmentRefineData;
    public EquipmentSellData equipmentSellData;

    public SkillUpdateData skillUpdateData;
    public SkillAddData skillAddData;
    public SkillChangeData skillChangeData;
    public SkillUnloadData skillUnloadData;
    public SkillUpgradeData skillUpgradeData;
    public SkillRecycleData skillRecycleData;
    public SkillBetData skillBetData;
    public SkillFindPieceData skillFindPieceData;
    public SkillMixData skillMixData;

    public ItemUseData itemUseData;

    public ItemGoodsData itemGoodsData;
    public GiftGoodsData giftGoodsData;
    public VipGoodsData vipGoodsData;
    public BuyGoodsData buyGoodsData;

    public EnergyRefreshMessage energyRefreshMessage;
    public ContributionRefreshMessage contributionRefreshMessage;
    public ObtainItemMessage obtainItemMessage;

    public BattleStageData battleStageData;
    public BattleArenaData battleArenaData;
    public BattleNPCData battleNPCData;
    public BattlePlayerData battlePlayerData;
    public BattleFightThroughData battleFightThroughData;
    public BattleBossData battleBossData;

    public BattleStageDetailData battleStageDetailData;
    public BattleArenaDetailData battleArenaDetailData;
    public BattleFightThroughDetialData battleFightThroughDetialData;
    public BattleBossDetailData battleBossDetailData;

    public StageRewardData stageRewardData;
    public StageTakeRewardData stageTakeRewardData;
    public StageNormalRewardData stageNormalRewardData;
    public StageAllStarRewardData stageAllStarRewardData;

    public StageSweepCheckData stageSweepCheckData;
    public StageSweepExecuteData stageSweepExecuteData;

    public ArenaListData arenaListData;
    public ArenaResultData arenaResultData;

    public CheckGodData checkGodData;
    public WorshipGodData worshipGodData;

    public FightThroughDetailData fightThroughDetailData;
    public FightThroughInitData fightThroughInitData;
    public FightThroughAdditionData fightThroughAdditionData;
    public FightThroughRewardData fightThroughRewardData;
    public FightThroughRankData fightThroughRankData;

    public BossCheckData bossCheckData;
    public BossRecentRankRecordData bossRecentRankRecordData;
    /// <summary>
    /// Boss rank entries keyed by a long id; the dictionary is created with the object and starts
    /// empty.
    /// </summary>
    public Dictionary<long, BossPlayerRankData> recentBossRankDic = new Dictionary<long, BossPlayerRankData>();

    public BossPlayerRankData bossPlayerRankData;
    public BossTokenShopData bossTokenShopData;
    public BossTokenGoodsDetailData bossTokenGoodsDetailData;
    public BossBuyTokenGoodsData bossBuyTokenGoodsData;
    public BossFightDetailData bossFightDetailData;

    public BossRTPlayerRankData bossRTPlayerRankData;
    public BossInspireData bossInspireData;

    public ActivitySignInCheckData activitySignInCheckData;
    public ActivitySignInExecuteData activitySignInExecuteData;

    public ActivityCumulationLoginCheckData activityCumulationLoginCheckData;
    public ActivityCumulationLoginExecuteData activityCumulationLoginExecuteData;

	public ActivityCaravanCheckData activityCaravanCheckData;
	public ActivityCaravanExecuteData activityCaravanExecuteData;

    public ActivityDeclareWarCheckData activityDeclareWarCheckData;
    public ActivityDeclareWarExecuteData activityDeclareWarExecuteData;

    public ActivityVisitEmperorCheckData activityVisitEmperorCheckData;
    public ActivityVisitEmperorRetrieveData activityVisitEmperorRetrieveData;
    public ActivityVisitEmperorExecuteData activityVisitEmperorExecuteData;

    public ActivityCookCheckData activityCookCheckData;
    public ActivityCookExecuteData activityCookExecuteData;

    public ActivityGoldTreeCheckData activityGoldTreeCheckData;
    public ActivityGoldTreeExecuteData activityGoldTreeExecuteData;

    public ActivityDemandCheckData activityDemandCheckData;
    public ActivityDemandExecuteData activityDemandExecuteData;
    public ActivityDemandResultData activityDemandResultData;

    public ActivityShootRewardCheckData activityShootRewardCheckData;
    public ActivityShootRewardExecuteData activityShootRewardExecuteData;

    public ActivityMarryCheckData activityMarryCheckData;
    public ActivityMarryExecuteData activityMarryExecuteData;

    public ActivityExamCheckData activityExamCheckData;
    public ActivityExamAnswerAllData activityExamAnswerAllData;
    public ActivityExamCheckQuestionData activityExamCheckQuestionData;
    public ActivityExamAnswerData activityExamAnswerData;
    public ActivityExamResultData activityExamResultData;
    public ActivityExamGetRewardData activityExamGetRewardData;
    public ActivityExamShowRewardData activityExamShowRewardData;

    /// <summary>
    /// Only this data field is created up front; the others stay null until something assigns them.
    /// </summary>
    public UpdateStateData updateStateData = new UpdateStateData();
    public UpdateStageData updateStageData;
    public UpdateHeroData updateHeroData;
    public UpdateHeroSoulData updateHeroSoulData;
    public UpdateEquipmentData updateEquipmentData;
    public UpdateSkillData updateSkillData;
    public UpdatePieceData updatePieceData;
    public UpdateItemData updateItemData;
    public UpdateArrangeHeroData updateArrangeHeroData;
    public UpdateMailData updateMailData;
    public UpdateTaskData updateTaskData;

    public MailNotifyData mailNotifyData;
    public MailGetItemData mailGetItemData;
    public MailClearData mailClearData;

    public AnnounceBoardData announceBoardData;
    public AnnounceNoticeData announceNoticeData;
    public AnnounceSystemData announceSystemData;

    public ChatListData chatListData;
    public ChatSendData chatSendData;
    public ChatNotifyData chatNotifyData;

    public TaskTakeRewardData taskTakeRewardData;

    public RechargeData rechargeData;
    public TipMessageCheckData tipmessageCheckData;
    #endregion

    #region Use For Get Random Tip

    /// <summary>
    /// After Awake, holds only the gameTipList array from the tips resource, which GetRandomTips
    /// walks.
    /// </summary>
    JSONObject tipesJSONObject;

    #endregion

    [HideInInspector]
    public AssetBundle characterBundle = null;

    #region Public Function

    /// <summary>
    /// Sends one request. Nothing is sent after a fatal server message. With no network reachable,
    /// the failure path runs at once and no socket call is attempted.
    /// </summary>
    public void sendJSON(JSONObject pJson)
    {
        if (isDead)
        {
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // failedConnection closes the socket and raises the failure flag, so the reconnect
            // handling in Update runs on the next frame.
            failedConnection();
            return;
        }
        if (socket != null)
        {
            socket.sendData(pJson);
        }
        else
        {
            Debug.LogError("socket is null");
            failedConnection();
        }

    }

    /// <summary>
    /// Only queues the text. Parsing and any UI work wait for Update, so this may be called from
    /// the socket's side without touching game objects.
    /// </summary>
    public void receiveJSON(string jsonData)
    {
        lock (jsonDataList) jsonDataList.Add(jsonData);
    }

    /// <summary>
    /// Sorts a message into one of three paths by its cmd and codeState fields. Command 99 or 100
    /// is fatal. Any codeState other than 1 is an error. Everything else goes to the handler named
    /// for the command.
    /// </summary>
    public void parseJsonData(string jsonData)
    {
        JSONObject json = new JSONObject();
        json.ParseJson(jsonData);
        if (json == null)
        {
            return;
        }
        int cmd = json.getInt("cmd");
        int codeState = json.getInt("codeState");
        // Fatal path: the error popup sends the player to server selection when closed. Marking
        // the object dead also stops Update, so no more queued messages are handled after this
        // one.
        if (cmd == 99 || cmd == 100)
        {
            string msg = json.getStr("message");
            PopViewManager.showWaiting(false);
            BaseView view = PopViewManager.showError(true, msg, false);
            view.closeEvent += backToLogin;
            if(currentTopMgr != null)
            {
                currentTopMgr.funcMgr.disableExceptTree();
            }
            isDead = true;

        }
        else if (codeState != 1)
        {
            // codeState 8 is passed to showError as an extra flag; every other error code passes
            // false.
            bool fupan = false;
            if (codeState == 8)
            {
                fupan = true;
            }
            PopViewManager.showWaiting(false);
            // Codes that handleSpecialError recognises get their own popup, or none, and skip the
            // generic error below.
            if (handleSpecialError(codeState, cmd))
            {
                return;
            }
            string errorMsg = json.getStr("errorMsg");
            // When the server sends no text, the message is a localized prefix followed by the
            // code; for example, code 42 shows the Error_ErrorCode text followed by 42.
            if (string.IsNullOrEmpty(errorMsg))
            {
                errorMsg = Localization.instance.Get("Error_ErrorCode") + codeState;
            }
            // For -1, a fixed text replaces whatever message was built above.
            if (codeState == -1)
            {
                errorMsg = "网络连接不稳定.请稍后再试";
            }
            Debug.LogWarning("Erro:" + codeState + "::" + cmd);
            PopViewManager.showError(true, errorMsg, false, fupan);
        }
        else
        {
            // The handler is found by name through reflection, and a new handler object is created
            // for each message. If no type has that name, the message is dropped without a log
            // entry.
            string handlerName = BaseHandler.getDataHandlerNameByCommand(cmd);
            System.Type scriptType = System.Type.GetType(handlerName);
            if (scriptType != null)
            {
                Debug.LogWarning("handler name ::  " + handlerName + "->Cmd:" + cmd);
                // The type name must have a public parameterless constructor and derive from
                // BaseHandler, or the cast or the creation throws.
                BaseHandler handler = (BaseHandler)scriptType.Assembly.CreateInstance(handlerName);
                handler.handleJson(cmd, jsonData);
            }
        }
    }

    /// <summary>
    /// Returns true when the code has been dealt with here, either by showing a targeted popup or
    /// by ignoring it. It returns false to let parseJsonData show the generic error.
    /// </summary>
    private bool handleSpecialError(int pCodeState, int pCmd)
    {
        Debug.LogWarning("Erro:" + pCodeState + "::" + pCmd);
        // Code 1122 is ignored without any popup.
        if (pCodeState == 1122)
        {
            return true;
        }
        else if (pCodeState == 1203)
        {
            PopViewManager.showBuyStageChallengeTipView(StagePrototype.getCurStageId(), true);
            return true;
        }
        else if (pCodeState == 1205)
        {
            PopViewManager.showBuyStageSweepTipView(StagePrototype.getCurStageId(), true);
            return true;
        }
        else if (pCodeState == 703)
        {
            PopViewManager.ShowFastBuyOrderTipView(true);
            return true;
        }
        else if (pCodeState == 704)
        {
            PopViewManager.ShowFastBuyEnergyTipView(true);
            return true;
        }
        else if (pCodeState == 701)
        {
            TipChooseView view1 = PopViewManager.showTipChoose(Localization.instance.Get("Fortune_NotEnoughGoldAndEarn"));
            view1.sureEvent += PopViewManager.quickLinkToCharge;
            return true;
        }
        else if (pCodeState == 702)
        {
            // Codes 702, 705 and 706 each check whether a given stage is passed. If it is, the
            // player gets a choice popup whose confirm button opens a place to earn the resource.
            // If not, only a plain error is shown.
            if (PlayerStageData.isStagePassed(612))
            {
                TipChooseView view2 = PopViewManager.showTipChoose(Localization.instance.Get("Fortune_NotEnoughMoneyAndEarn"));
                view2.sureEvent += PopViewManager.openFightThrough;
            }
            else
            {
                PopViewManager.showError(true, Localization.instance.Get("Fortune_NotEnoughMoney"), false);
            }
            return true;
        }
        else if (pCodeState == 705)
        {
            if (PlayerStageData.isStagePassed(208))
            {
                TipChooseView view3 = PopViewManager.showTipChoose(Localization.instance.Get("Fortune_NotEnoughContributionAndEarn"));
                view3.sureEvent += PopViewManager.quickLinkToArena;
            }
            else
            {
                PopViewManager.showError(true, Localization.instance.Get("Fortune_NotEnoughContribution"), false);
            }
            return true;
        }
        else if (pCodeState == 706)
        {
            if (PlayerStageData.isStagePassed(412))
            {
                TipChooseView view4 = PopViewManager.showTipChoose(Localization.instance.Get("Fortune_NotEnoughSpAndEarn"));
                view4.sureEvent += PopViewManager.quickLinkToTreasureHunt;
            }
            else
            {
                PopViewManager.showError(true, Localization.instance.Get("Fortune_NotEnoughSp"), false);
            }
            return true;
        }
        else if (pCodeState == 1903)
        {
            // Code 1903 is ignored only for the boss real-time rank command; for any other command
            // it falls through and returns false.
            if (pCmd == CommandName.bossRTPlayerRankData)
            {
                return true;
            }
        }
        else if (pCodeState == 10001)
        {
            // Codes 10001, 10002, 10004 and 4000 are only logged, and no popup is shown.
            Debug.LogWarning("10001----------->");
            return true;
        }
        else if (pCodeState == 10002)
        {
            Debug.LogWarning("10002----------->");
            return true;
        }
        else if (pCodeState == 10004)
        {
            Debug.LogWarning("10002----------->");
            return true;
        }
        else if (pCodeState == 4000)
        {
            Debug.LogWarning("10002----------->");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds a callback for a command number. The same delegate added twice for the same command is
    /// kept once, because List.Contains compares delegates by target and method.
    /// </summary>
    public void registerEvent(int pCmd, EventWithNoArgs pDel)
    {
        if (eventList.ContainsKey(pCmd))
        {
            if (!eventList[pCmd].Contains(pDel))
            {
                eventList[pCmd].Add(pDel);
            }
        }
        else
        {
            eventList[pCmd] = new List<EventWithNoArgs>();
            eventList[pCmd].Add(pDel);
        }
    }

    /// <summary>
    /// Does nothing when the command or the callback is not registered.
    /// </summary>
    public void unregisterEvent(int pCmd, EventWithNoArgs pDel)
    {
        if (eventList.ContainsKey(pCmd))
        {
            if (eventList[pCmd].Contains(pDel))
            {
                eventList[pCmd].Remove(pDel);
            }
        }
    }

    /// <summary>
    /// Runs a snapshot of the callbacks, so a callback that registers or unregisters during the
    /// call does not change the list being walked. Callbacks removed during the call still run this
    /// time.
    /// </summary>
    public void callEvent(int pCmd)
    {
        if (eventList.ContainsKey(pCmd))
        {
			EventWithNoArgs[] array = new EventWithNoArgs[eventList[pCmd].Count];
            eventList[pCmd].CopyTo(array);
			for(int i = 0 ; i < array.Length ; i++)
			{
				array[i]();
			}
        }
    }

    #endregion

    #region Private Function

    /// <summary>
    /// Makes this the live instance, collects device info, creates the message queue and event
    /// table, and loads the tips.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 45;
        // When an older instance exists, the guide, payment and NdCP singletons are cleaned up
        // before its object is destroyed. The older socket is then closed through OnDisable on
        // that object.
        if (_gameData != null)
        {
            GuideMananger.Instance.Clean();
            Pay.Instance.CleanUp();
            NdCP.Instance.CleanUp();
            Destroy(_gameData.gameObject);
        }
        _gameData = this;
        // The object survives scene loads, so its state and connection carry across scenes until
        // another GameData replaces it.
        DontDestroyOnLoad(this.gameObject);
        JSONObject sysInfo = new JSONObject();
        sysInfo.AddField("deviceModel", SystemInfo.deviceModel);
        sysInfo.AddField("deviceType", SystemInfo.deviceType.ToString());
        sysInfo.AddField("graphiceDeviceName", SystemInfo.graphicsDeviceName);
        sysInfo.AddField("graphicsMemorySize", SystemInfo.graphicsMemorySize);
        sysInfo.AddField("graphicsPixelFillrate", SystemInfo.graphicsPixelFillrate);
        sysInfo.AddField("graphicsShaderLevel", SystemInfo.graphicsShaderLevel);
        sysInfo.AddField("systemMemorySize", SystemInfo.systemMemorySize);
        sysInfo.AddField("operatingSystem", SystemInfo.operatingSystem);
        sysInfo.AddField("processorType", SystemInfo.processorType);
        sysInfo.AddField("processorCount", SystemInfo.processorCount);
        sysInformation = sysInfo.print();
        // The queue and event table are created here, so receiveJSON, registerEvent and callEvent
        // throw if called before Awake.
        jsonDataList = new List<string>();
        eventList = new Dictionary<int, List<EventWithNoArgs>>();
        battleRewards = new ArrayList();
        GuideMananger.Instance.ActionTarget = this.gameObject;
        #region Use For Get Random Tip

        tipesJSONObject = new JSONObject();
        // A TextAsset must exist at Resources/Others/gametips; otherwise reading its text throws
        // here.
        TextAsset gameTipText = (TextAsset)Resources.Load("Others/gametips");
        tipesJSONObject.ParseJson(gameTipText.text);
        tipesJSONObject = tipesJSONObject.GetField("gameTipList", JSONObject.Type.NULL);

        #endregion

    }
    
    /// <summary>
    /// Coroutine that downloads an asset bundle from a path or URL and keeps it in characterBundle,
    /// which OnDisable unloads.
    /// </summary>
    IEnumerator LoadALLGameObject(string path)
    {

        WWW bundle = new WWW(path);
        if (bundle.error == null)
        {
            yield return bundle;
            characterBundle = bundle.assetBundle;
        }
        else
        {
            yield return null;
            Debugger.print("Error :: " + bundle.error);
        }
    }

    #region Get Random Tip

    /// <summary>
    /// Picks a random tip whose level range includes the player's level; both ends are inclusive.
    /// With no player data yet, level 0 is used. For example, at level 5 a tip with minLevel 1 and
    /// maxLevel 10 is a candidate, but one with minLevel 6 is not.
    /// </summary>
    public string GetRandomTips()
    {
        List<string> tips = new List<string>();
        foreach (JSONObject item in tipesJSONObject.list)
        {
            int min = item.GetField("minLevel", JSONObject.Type.NULL).getInt();
            int max = item.GetField("maxLevel", JSONObject.Type.NULL).getInt();
            int playLevel = 0;
            if (playerData != null)
            {
                playLevel = playerData.playerLevel;
            }
            if (min <= playLevel && max >= playLevel)
            {
                tips.Add(item.GetField("tipContent", JSONObject.Type.NULL).str);
            }
        }
        // With no tip in range, the localized Loading text is returned instead, so the list is
        // never empty when indexed.
        if (tips.Count == 0)
        {
            tips.Add(Localization.instance.Get("Loading"));
        }
        System.Random ram = new System.Random();
        // Next's upper bound is exclusive, so the index always falls between 0 and Count - 1.
        return tips[ram.Next(0, tips.Count)];
    }

    #endregion

    /// <summary>
    /// Main-thread pump. It acts on connection flags, runs the heartbeat timer, then parses at most
    /// one queued message each frame.
    /// </summary>
    void Update()
    {
        if (isDead)
        {
            return;
        }
        
        if (isConnectionSucceed)
        {
            isConnectionSucceed = false;
            if (finishConnectionEvent != null)
            {
                finishConnectionEvent();
            }
            // After a reconnect that was marked as a relogin, login data is requested again right
            // after connecting.
            if (isReLogin)
            {
                //退出到登陆界面
                CommonDataRequester.requestLoginData();
            }
        }
        if (isConnectionFailed)
        {
            Debugger.print("show reerrererererererere");
            isConnectionFailed = false;
            if (singleTon().currentTopMgr != null)
            {
                singleTon().currentTopMgr.funcMgr.disableExceptTree();
            }
            // A failure that follows an app resume reconnects on its own with auto-login. Any
            // other failure shows the reconnect prompt.
            if (isAppAwake)
            {
                isAppAwake = false;
                isAutoLogin = true;
                isReLogin = true;
                connectNetwork();
            }
            else
            {
                showReconnect();
            }
        }
        // At 15 seconds since the last heartbeat, a new one is sent if the last one was answered.
        // If no reply has come by 25 seconds, the socket is closed and the player is told the
        // connection dropped.
        if (isHeartbeat)
        {
            heartbeatTime += Time.deltaTime;
            if (heartbeatTime >= 15f)
            {
                if (heartbeatTime >= 25f && !isConnected)
                {
                    closeConnection();
                    stopHeartBeat();
                }
                if (isConnected)
                {
                    keepHeartBeat();
                }
            }
        }
        // Only the oldest message is taken each frame, so a burst of N messages takes N frames to
        // handle.
        lock (jsonDataList) if ((jsonDataList.Count > 0))
        {
            parseJsonData(jsonDataList[0]);
            jsonDataList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Runs only after login. On resume it either arms the automatic reconnect for the next failure
    /// or, inside the relogin scene, triggers a failure at once.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {

        if (!hasLogined)
        {
            return;
        }

        Debugger.print("application pause >>??????? :: " + pauseStatus);
        if (!pauseStatus)
        {
            NdCP.Instance.Pause();
            if (!isInReloginScene)
            {
                Debugger.print("start auto login!!!!");
                isAppAwake = true;
            }
            else
            {
                failedConnection();
            }
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs when the object is disabled or destroyed, including when a newer GameData replaces it.
    /// The bundle is unloaded together with objects loaded from it, and the socket is closed.
    /// </summary>
    void OnDisable()
    {
        if (characterBundle != null)
        {
            characterBundle.Unload(true);
        }
        closeConnection();
    }

	/// <summary>
	/// Called by the socket; it only sets flags, and the success work happens in the next Update.
	/// </summary>
	public void finishConnection()
	{
        isConnectionBroken = false;
        isConnectionSucceed = true;
	}

	/// <summary>
	/// Stops the heartbeat and closes the socket before raising the flag, so nothing more is sent
	/// on the failed connection.
	/// </summary>
	public void failedConnection()
	{
        isHeartbeat = false;
		if(socket != null)
		{
			socket.close();
			socket = null;
		}
        isConnectionFailed = true;
	}

    /// <summary>
    /// Unlike failedConnection, this leaves the socket as it is and only stops the heartbeat and
    /// raises the failure flag.
    /// </summary>
    public void timeOut()
    {
        isHeartbeat = false;
        isConnectionFailed = true;
    }

    #endregion

    #region Connect
    /*
     * This function is used to start the connection.
     */
    public void connectNetwork()
    {
        // Any existing socket is closed before a new one is made, so at most one connection is
        // kept at a time.
        Debugger.print("Connect");
        PopViewManager.showWaiting(true);
		if(socket != null)
		{
			socket.close();
			socket = null;
		}
		socket = new SocketClass(this);
        socket.connect(ipAdd, port);
    }

    /*
     * This function is used to reconnect the connection.
     */
    public void reconnectNetwork()
    {
        // Clears auto-login and moves to the relogin scene, where OnApplicationPause treats a
        // resume as a failed connection.
        Debugger.print("Reconnect!!!!!!!!!!!!!!!");
        singleTon().isAutoLogin = false;
        Application.LoadLevel("ReloginScene");
    }

    /*
     * This function is used to close the connection.
     */
    public void closeConnection()
    {
        // Releases unused assets only when there was a socket to close.
        Debugger.print("close connection");
        if (socket != null)
        {
            cleanUp();
            socket.close();
            socket = null;
        }

    }

    #endregion
    #region Dealing with error

    /// <summary>
    /// During a game the connection is only marked broken and closed, with no popup. Outside a
    /// game, a popup sends the player back to server selection.
    /// </summary>
    public void showReLogin()
    {
        PopViewManager.showWaiting(false);
        if (isInGame)
        {
            isConnectionBroken = true;
            isHeartbeat = false;
            if (socket != null)
            {
                socket.close();
                socket = null;
            }
        }
        else
        {
            ReconnectionView view = PopViewManager.showReconnection(Localization.instance.Get("Login_Relogin"));
            view.clickEvent += backToLogin;
        }
    }

    /// <summary>
    /// Before login this only shows a cannot-login error. During a game it marks the connection
    /// broken quietly. Otherwise the popup's button starts a reconnect through the relogin scene.
    /// </summary>
    public void showReconnect()
    {
        PopViewManager.showWaiting(false);
        if (!hasLogined)
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_CantLogin"), false);
            return;
        }
        if (isInGame)
        {
            isConnectionBroken = true;
            isHeartbeat = false;
            if (socket != null)
            {
                socket.close();
                socket = null;
            }
        }
        else
        {
            ReconnectionView view = PopViewManager.showReconnection(Localization.instance.Get("Login_ConnectFailed"));
            view.clickEvent += reconnectNetwork;
        }
    }

    public void backToLogin()
    {
        Application.LoadLevel("ChooseServer");
    }
    #endregion

    #region Heart Beat

    /// <summary>
    /// Turns on the timer and sends the first heartbeat at once.
    /// </summary>
    public void beginHeartBeat()
    {
        isHeartbeat = true;
        keepHeartBeat();
    }

    /// <summary>
    /// Resets the timer and clears isConnected before requesting; this class only ever clears that
    /// flag, and sets it nowhere.
    /// </summary>
    private void keepHeartBeat()
    {
        heartbeatTime = 0;
        isConnected = false;
        CommonDataRequester.requestHeartBeatData();
    }

    /// <summary>
    /// Called from Update after 25 seconds without a reply; it closes the socket and shows the same
    /// prompt as a failed connection.
    /// </summary>
    private void stopHeartBeat()
    {
        Debugger.print("drop offline");
        PopViewManager.showWaiting(false);
        isHeartbeat = false;
        if (socket != null)
        {
            socket.close();
            socket = null;
        }
        showReconnect();
        if (singleTon().currentTopMgr != null)
        {
            singleTon().currentTopMgr.funcMgr.disableExceptTree();
        }
    }

    #endregion

    #region Public Static Method

    /// <summary>
    /// Returns null until a GameData has run Awake.
    /// </summary>
    public static GameData singleTon()
    {
        return _gameData;
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool isLowGenerationDevice()
    {
        return false;
    }

    /// <summary>
    /// Clears only the four battle-mode flags; the other game-mode flags such as isInGame keep
    /// their values.
    /// </summary>
    public void cleanUpBattleState()
    {
        focusChapter = false;
        isInArena = false;
        isTreasureHunt = false;
        isFightingThrough = false;
    }

    #endregion

    /// <summary>
    /// Frees assets no longer referenced and forces a full garbage collection; closeConnection
    /// calls it each time it closes a socket.
    /// </summary>
    public void cleanUp()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
