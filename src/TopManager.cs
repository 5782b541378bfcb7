/*
 * Runs the main scene: on first entry it downloads the player's data one command at a time and
 * then builds the scene, and on later entries it builds the scene at once. requestNext sends the
 * command at dataNumber, and each reply raises dataBack, which asks for the next one until all
 * thirteen are in, then marks the player logged in and unregisters. Setup resolves any pending
 * quick link, picks the map or arrange view, starts the guide, and on first login chains the
 * announcement and sign-in popups. rollMap and rollArrange switch views through a reel transition
 * guarded by isRolling.
 */
using UnityEngine;
using System.Collections;

public class TopManager : MonoBehaviour {

    public GameObject root;
    public FunctionManager funcMgr;
    public PlayerInforPanel playerInfor;
    public ChapterChoose chapterChooser;
    public ArmyShower armyShower;

    public GameObject loadingPanel;
    public GameObject mapElements;
    public GameObject mapPanel;
    public GameObject buttonBattles;
    public GameObject buttonArmy;
    public GameObject arrangeElements;
    public GameObject arrangePanel;
    public GameObject buttonSystems;
    public GameObject buttonFight;
    public UISprite spriteUILoading;
    private ReelCamerist reel;
    /// <summary>
    /// True while a reel transition runs; it blocks a second rollMap or rollArrange until
    /// resetRolling.
    /// </summary>
    private bool isRolling;
    /// <summary>
    /// Index of the next command to request in dataCommandList, which equals the number already
    /// requested.
    /// </summary>
    private int dataNumber;
    /// <summary>
    /// Thirteen player-data commands fetched in this order on first login; OnEnable registers and
    /// OnDisable unregisters dataBack for this same set.
    /// </summary>
    private int[] dataCommandList = new int[]{CommandName.playerData,
        CommandName.playerContributionData,
        CommandName.playerStageData,
        CommandName.playerHeroData,
        CommandName.playerHeroSoulData,
        CommandName.playerEquipmentData,
        CommandName.playerSkillData,
        CommandName.playerPieceData,
        CommandName.playerItemData,
        CommandName.playerMailData,
        CommandName.playerTaskData,
        CommandName.arrangeData,
        CommandName.giftGoodsData,
        };
    void OnEnable()
    {
        GameData.singleTon().registerEvent(CommandName.playerData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerContributionData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerStageData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerMailData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerHeroData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerHeroSoulData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerEquipmentData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerSkillData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerPieceData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerItemData, dataBack);
        GameData.singleTon().registerEvent(CommandName.playerTaskData, dataBack);
        GameData.singleTon().registerEvent(CommandName.arrangeData, dataBack);
        GameData.singleTon().registerEvent(CommandName.giftGoodsData, dataBack);
    }
    void OnDisable()
    {
        foreach (int tCmd in dataCommandList)
        {
            GameData.singleTon().unregisterEvent(tCmd, dataBack);
        }
    }
    /// <summary>
    /// Clears the isInMain flag that Start set.
    /// </summary>
    void OnDestroy()
    {
        GameData.singleTon().isInMain = false;
    }
    void Start()
    {
        // Resets the time scale and the scene flags, and publishes this manager and the UI root
        // for other code.
        PopViewManager.uiRoot = root;
        Time.timeScale = 1;
        GameData.singleTon().isInGame = false;
        GameData.singleTon().isInMain = true;
        spriteUILoading.spriteName = GameData.singleTon().loadingPicName;
        GameData.singleTon().currentTopMgr = this;
        GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.MainScene);
        // If not yet logged in, data is fetched first and dataBack does the setup once all replies
        // arrive; otherwise the loading panel is destroyed and setup runs now.
        if (!GameData.singleTon().hasLogined)
        {
            PopViewManager.showWaiting(true);
            requestNext();
        }
        else
        {
            Destroy(loadingPanel);
            funcMgr.checkStates();
            initAll();
            showElements();
            showGuide();
            // A chapter focus kept from earlier reopens the chapter view.
            if (GameData.singleTon().focusChapter)
            {
                chapterChooser.showChapter();
            }
        }
    }

    /// <summary>
    /// Reads curQuickLink before showElements resets it to None, so initAll must run first in both
    /// Start and dataBack.
    /// </summary>
    void initAll()
    {
        GuideMananger.Instance.ActionTarget = gameObject;
        StartCoroutine(randomBirdFly(0));
        funcMgr.showNotificationSigns();
        playerInfor.init();
        chapterChooser.initCities();
        armyShower.updateArmy();
        // Only one quick link is served. With none, the stored isInMap choice reopens either the
        // map (plus the arena or treasure hunt view if flagged) or the arrange view.
        if (GameData.singleTon().curQuickLink == QuickLink.ToArmy)
        {
            PopViewManager.quickLinkToArmy();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToHeroSoul)
        {
            PopViewManager.quickLinkToHeroSoul();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToHeroStar)
        {
            PopViewManager.quickLinkToHeroStar();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToHeroShow)
        {
            PopViewManager.quickLinkToHeroShow();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToHeroTrain)
        {
            PopViewManager.quickLinkToHeroTrain();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToEquipment)
        {
            PopViewManager.quickLinkToEquipment();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToSkill)
        {
            PopViewManager.quickLinkToSkill();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToArena)
        {
            PopViewManager.quickLinkToArena();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToTreasureHunt)
        {
            PopViewManager.quickLinkToTreasureHunt();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.ToCharge)
        {
            PopViewManager.quickLinkToCharge();
        }
        else if (GameData.singleTon().curQuickLink == QuickLink.None)
        {
            if (GameData.singleTon().isInMap)
            {
                showMap();
                funcMgr.enableMap();
                if (GameData.singleTon().focusChapter)
                {

                }
                else if (GameData.singleTon().isInArena)
                {
                    funcMgr.openArenaListView();

                }
                else if (GameData.singleTon().isTreasureHunt)
                {
                    funcMgr.openTreasureHuntView();
                }


            }
            else
            {
                showArrange();
            }
        }
        // The play click stays disabled while the guide is running.
        if (GuideMananger.Instance.Enabled)
        {
            funcMgr.clickPlayCom.enabled = false;
        }
        else
        {
            funcMgr.clickPlayCom.enabled = true;
        }
    }
    /// <summary>
    /// Trace: the first call sends playerData and sets dataNumber to 1; after the thirteenth send
    /// dataNumber is 13, and the next reply finishes loading in dataBack.
    /// </summary>
    void requestNext()
    {
        PlayerDataRequester.requestPlayerDataByCommand(dataCommandList[dataNumber]);
        dataNumber++;
    }
    void dataBack()
    {
        // After login, this handler ignores further data events.
        if (GameData.singleTon().hasLogined)
        {
            return;
        }
        // Every reply, whatever its command, counts as the answer to the last request.
        if (dataNumber >= dataCommandList.Length)
        {
            PopViewManager.showWaiting(false);
            GameData.singleTon().hasLogined = true;
            dataNumber = 0;
            Destroy(loadingPanel);
            funcMgr.checkStates();
            RequestRecharge.RequestRechargeList();
            initAll();
            showElements();
            showGuide();
            // With the guide off, the announcement and sign-in popups are shown in turn, each
            // ending in showElements.
            if (!GuideMananger.Instance.Enabled)
            {
                showAnnounce();
            }
            GameData.singleTon().unregisterEvent(CommandName.playerData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerContributionData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerStageData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerMailData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerHeroData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerHeroSoulData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerEquipmentData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerSkillData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerPieceData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerItemData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.playerTaskData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.arrangeData, dataBack);
            GameData.singleTon().unregisterEvent(CommandName.giftGoodsData, dataBack);
        }
        else
        {
            requestNext();
        }
    }

    /// <summary>
    /// At guide map index 1 the map opens focused on chapter 0; when that happens, ShowGuide is not
    /// called here because focusChapter is now set.
    /// </summary>
    private void showGuide()
    {
        if (GuideMananger.Instance.Enabled)
        {
            int index = GuideMananger.Instance.MapIndex;
            switch (index)
            {
                case 1:
                    if (!GameData.singleTon().focusChapter)
                    {
                        GameData.singleTon().focusChapter = true;
                        showMap();
                        chapterChooser.chooseChapter(0);
                    }
                    break;
                default:
                    break;
            }
            if (!GameData.singleTon().focusChapter)
            {
                GuideMananger.Instance.ShowGuide();
            }
        }
    }
    /// <summary>
    /// Map input is disabled first; closing the announcement view opens sign-in, and closing that
    /// calls showElements.
    /// </summary>
    private void showAnnounce()
    {
        funcMgr.disableMap();
        if (GameData.singleTon().announceBoardData != null)
        {
            BaseView view = PopViewManager.openView_AnnounceList();
            view.closeEvent += showSignIn;
        }
        else
        {
            showSignIn();
        }
    }
    private void showSignIn()
    {
        if (GameData.singleTon().activitySignInCheckData != null)
        {
            BaseView view = PopViewManager.openView_SignInList();
            view.closeEvent += showElements;
        }
        else
        {
            showElements();
        }
    }
    /// <summary>
    /// Consumes a pending quick link: the army link calls disableExceptTree, any other link calls
    /// disableMap, and the link is then reset to None.
    /// </summary>
    private void showElements()
    {
        funcMgr.tree.SetActive(true);
        funcMgr.showedCharacters.SetActive(true);
        if (GameData.singleTon().curQuickLink != QuickLink.None)
        {
            if (GameData.singleTon().curQuickLink == QuickLink.ToArmy)
            {
                funcMgr.disableExceptTree();
            }
            else
            {
                funcMgr.disableMap();
            }
            GameData.singleTon().curQuickLink = QuickLink.None;
        }
    }

    /// <summary>
    /// Spawns a bird after pDelay, then stops all coroutines on this component, including this one,
    /// and restarts itself with a random 20 to 30 second delay; Start's first call uses 0.
    /// </summary>
    private IEnumerator randomBirdFly(float pDelay)
    {
        yield return new WaitForSeconds(pDelay);
        GameObject birdPrefab = (GameObject)Resources.Load("Others/fly_bird");
        Instantiate(birdPrefab);

        StopAllCoroutines();
        StartCoroutine(randomBirdFly(Random.Range(20f, 30f)));
        yield break;
    }

    /// <summary>
    /// The map and arrange views toggle complementary sets of objects, and both call cleanUp. Map
    /// input is enabled only when the guide is off and no chapter focus, arena or treasure hunt is
    /// active.
    /// </summary>
    public void showMap()
    {
        GameData.singleTon().isInMap = true;
        funcMgr.map.SetActive(true);
        mapElements.SetActive(true);
        mapPanel.SetActive(true);
        buttonBattles.SetActive(true);
        buttonArmy.SetActive(true);
        arrangeElements.SetActive(false);
        buttonSystems.SetActive(false);
        buttonFight.SetActive(false);
        funcMgr.checkBoss();
        GameData.singleTon().cleanUp();
        if (GuideMananger.Instance.Enabled)
        {
            funcMgr.disableExceptTree();
        }
        else
        {
            if (!GameData.singleTon().focusChapter && !GameData.singleTon().isInArena&&!GameData.singleTon().isTreasureHunt)
            {
                funcMgr.enableMap();
            }
        }
    }

    public void showArrange()
    {
        GameData.singleTon().isInMap = false;
        funcMgr.tree.SetActive(true);
        funcMgr.showedCharacters.SetActive(true);
        mapElements.SetActive(false);
        mapPanel.SetActive(false);
        buttonBattles.SetActive(false);
        buttonArmy.SetActive(false);
        arrangeElements.SetActive(true);
        arrangePanel.SetActive(true);
        buttonSystems.SetActive(true);
        buttonFight.SetActive(true);
        GameData.singleTon().cleanUp();
        // Leaving the map drops any chapter focus.
        GameData.singleTon().focusChapter = false;
    }

    private IEnumerator delayShowGuide()
    {
        // Waiting zero seconds still defers the guide check past the current frame.
        yield return new WaitForSeconds(0);
        Debugger.print("delay show guide!!!!!!!");
        if (GuideMananger.Instance.Enabled)
        {
            Debugger.print("delay show guide444444!!!!!!!");
            GuideMananger.Instance.ShowGuide();
        }
    }

    public void rollMap()
    {
        if (isRolling)
        {
            return;
        }
        // Set before starting, so further roll calls during the reel are ignored until
        // resetRolling clears it.
        isRolling = true;
        funcMgr.Exitaddmoney();
        funcMgr.wholeUI.SetActive(false);

        reel = ((GameObject)Instantiate(Resources.Load("Others/RollLeft"), new Vector3(10000f, 0f, 0f), Quaternion.identity)).GetComponent<ReelCamerist>();
        // The reel receives showMap and resetRolling as callbacks; resetRolling clears isRolling
        // and shows the UI again.
        reel.transition(showMap, resetRolling);

    }

    public void rollArrange()
    {
        if (isRolling)
        {
            return;
        }
        isRolling = true;
        funcMgr.wholeUI.SetActive(false);
        funcMgr.Exitaddmoney();
        reel = ((GameObject)Instantiate(Resources.Load("Others/RollRight"), new Vector3(10000f, 0f, 0f), Quaternion.identity)).GetComponent<ReelCamerist>();
        reel.transition(showArrange, resetRolling);
    }

    /// <summary>
    /// Re-shows the guide after a transition if the guide is running.
    /// </summary>
    void resetRolling()
    {
        isRolling = false;
        funcMgr.wholeUI.SetActive(true);
        if (GuideMananger.Instance.Enabled)
        {
            GuideMananger.Instance.ShowGuide();
        }
    }

}
