/*
 * Shows one chapter's stages as a selectable table in normal mode (tab 0) or JingYing mode
 * (stages_2). Beside the table it shows the chosen stage's rewards, boss model and fight/sweep
 * buttons, and above it a chapter star bar with star-count reward tips. chooseTab sets the shared
 * PrototypeParser.isJingYing flag, loads that mode's stage list, counts the open stages and
 * reloads the table; the table's finish callback then selects a stage through
 * chooseLastPassedStage and chooseStage. The selected stage is stored in GameData (curStage or
 * curStage_JingYing) and drives fillStageInformation, while stage, task and player data events
 * registered in OnEnable refresh the panels. The star count seen last time is kept in PlayerPrefs,
 * so only newly earned stars are animated.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class View_StageList : BaseView, OWTableViewDelegate
{
	public UILabel labelChapterName;

	public UILabel labelCount;
	public UILabel labelOrder;

	public UILabel labelMoney;
	public UILabel labelExp;

	public UILabel labelStageName;
	public UISprite spriteStage;
	
	public UISprite[] spriteItemIcons;

	public UISlider starBar;
	public Transform taskBar;
	public UILabel labelStarCount;

	public OWTableView stageTable;

	public GameObject rewardPart;
	public GameObject maskPart;

	public GameObject fightActive;
	public GameObject fightInactive;
	public GameObject sweepActive;
	public GameObject sweepInactive;
	public GameObject allStarRewardPart;

	public Transform heroTrans;

	public TabView tabView;

	/// <summary>
	/// Boss model now shown under heroTrans; fillStageInformation destroys it before loading the
	/// next one, so only one model stays attached.
	/// </summary>
	private Transform curHeroTrans;

	private List<Stage> stages = null;
	private List<DropItem> dropItems = null;

	private List<TaskData> tasks = null;
	private List<View_StageRewardTip> taskTips = null;
			
	/// <summary>
	/// Number of table rows: stages up to and including the first one not yet taken, or every stage
	/// when all are taken. For 10 stages whose first untaken stage is at index 6, this is 7.
	/// </summary>
	private int openCount = 0;

	private int currentTab = -1;
	/// <summary>
	/// Index of the last taken stage, or -1 when the first stage is untaken; recomputed each time
	/// the table finishes loading.
	/// </summary>
	private int lastPassedStageIndex = -1;

	/// <summary>
	/// One selected row per mode, so switching tabs does not deselect a cell of the other mode's
	/// list; -1 means nothing is selected yet.
	/// </summary>
	private int currentIndex = -1;
	private int currentIndex_JingYing = -1;

	private StageReward curStageReward;
	private View_StageRewardDetailList stageRewardList = null;
	
	/// <summary>
	/// PlayerPrefs key built from player ID, server address, mode and chapter index, so each
	/// combination keeps its own last-seen star count. oldStarCount is that stored value and
	/// newStarCount the count earned now; showStarAnimation plays the gap between them.
	/// </summary>
	private string chapterStarCountKey = null;
	private int oldStarCount = 0;
	private int newStarCount = 0;

	private int totalStarCount = 0;
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable with the same delegates, so a disabled view
	/// gets no data updates. JingYing mode is cleared while the stage from
	/// StagePrototype.getLastStageId is not passed, because its tab stays locked until then.
	/// </summary>
	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.battleStageDetailData, this.startGame);
		GameData.singleTon().registerEvent(CommandName.playerStageData, this.refreshStageInformation);
		GameData.singleTon().registerEvent(CommandName.playerTaskData, this.refreshChapterTask);
		GameData.singleTon().registerEvent(CommandName.playerData, this.refreshOrder);

		if(!PlayerStageData.isStagePassed(StagePrototype.getLastStageId()))
		{
			PrototypeParser.isJingYing = false;
		}
	}	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.battleStageDetailData, this.startGame);
		GameData.singleTon().unregisterEvent(CommandName.playerStageData, this.refreshStageInformation);
		GameData.singleTon().unregisterEvent(CommandName.playerTaskData, this.refreshChapterTask);
		GameData.singleTon().unregisterEvent(CommandName.playerData, this.refreshOrder);
	}
	
	/// <summary>
	/// Picks the starting tab from the shared JingYing flag, then unlocks or locks the tab
	/// colliders and the lock icon depending on whether the final stage has been passed.
	/// </summary>
	public override void initView()
	{
		base.initView();

		this.transform.localPosition = new Vector3(0, 0, -2500f);
		
		GameData.singleTon().focusChapter = true;

		//添加变更正常难度和精英难度的Event和处理
		this.tabView.chooseEvent += this.chooseTab;

		if(PrototypeParser.isJingYing)
		{
			this.currentTab = 1;
		}
		else
		{
			this.currentTab = 0;
		}
			
		this.tabView.setChoosedTab(currentTab, true);

		if(PlayerStageData.isStagePassed(StagePrototype.getLastStageId()))
		{
			BoxCollider[] tBoxColliders = this.tabView.GetComponentsInChildren<BoxCollider>();
			for (int i = 0; i < tBoxColliders.Length; i++) 
			{
				tBoxColliders[i].enabled = true;
			}

			if(this.SpriteIcon_Lock)
			{
				this.SpriteIcon_Lock.enabled = false;
			}
		}
		else
		{
			BoxCollider[] tBoxColliders = this.tabView.GetComponentsInChildren<BoxCollider>();
			for (int i = 0; i < tBoxColliders.Length; i++) 
			{
				tBoxColliders[i].enabled = false;
			}

			if(this.SpriteIcon_Lock)
			{
				this.SpriteIcon_Lock.enabled = true;
			}
		}
	}

	public UISprite SpriteIcon_Lock = null;

	/// <summary>
	/// Handles a tab change: index 0 selects the normal stages, any other index the JingYing
	/// stages. It rebuilds the table, star bar and reward tips for the current chapter, so it must
	/// run before any stage can be chosen.
	/// </summary>
	void chooseTab(int pIndex)
	{
		currentTab = pIndex;

		if(currentTab == 0)
		{
			PrototypeParser.isJingYing = false;
		}
		else
		{
			PrototypeParser.isJingYing = true;
		}

		this.labelChapterName.text = StagePrototype.getChapterByIndex(GameData.singleTon().curChapter).chapterName;

		if(PrototypeParser.isJingYing)
		{
			stages = StagePrototype.getChapterByIndex(GameData.singleTon().curChapter).stages_2;
		}
		else
		{
			stages = StagePrototype.getChapterByIndex(GameData.singleTon().curChapter).stages;
		}
		
		this.openCount = stages.Count;
		
		// The scan stops at the first stage not yet taken: that stage becomes the last open row
		// and the one before it the last passed stage. If every stage is taken, both keep their
		// full-list values.
		int lTempLastPassedIndex = stages.Count - 1;
		
		for (int i = 0; i < stages.Count; i++)
		{
			if (!PlayerStageData.isStageTaken(stages[i].stageID))
			{
				this.openCount = i + 1;
				lTempLastPassedIndex = i - 1;
				break;
			}
		}

		// The scroll target is the remembered stage, capped at the last passed stage so the list
		// does not open past what can be reached.
		int SetScrollIndex = 0;

		if(PrototypeParser.isJingYing)
		{
			if(GameData.singleTon().curStage_JingYing > lTempLastPassedIndex)
			{
				SetScrollIndex = lTempLastPassedIndex;
			}
			else
			{
				SetScrollIndex = GameData.singleTon().curStage_JingYing;
			}
		}
		else
		{
			if(GameData.singleTon().curStage > lTempLastPassedIndex)
			{
				SetScrollIndex = lTempLastPassedIndex;
			}
			else
			{
				SetScrollIndex = GameData.singleTon().curStage;
			}
		}

		// The first five rows need no scroll. Beyond them the position is a fraction of the open
		// rows: index 7 with openCount 11 gives 7 / 10 = 0.7.
		if(SetScrollIndex > 4)
		{
			stageTable.setScroll(SetScrollIndex / (this.openCount - 1f), true);
		}
		else
		{
			stageTable.setScroll(0, true);
		}

		
		// Selection must wait until the table's cells exist, because chooseStage indexes
		// getCells(); so it runs from the load-finish callback instead of directly here.
		this.stageTable.onDataLoadFinish += this.chooseLastPassedStage;
		this.stageTable.setDelegate(this);
		this.stageTable.reloadData();
		
		if(PrototypeParser.isJingYing)
		{
			this.chapterStarCountKey = GameData.singleTon().playerData.playerID + GameData.singleTon().ipAdd + "_ChapterStarCount_JingYing" + GameData.singleTon().curChapter;
			
			// A key that was never written yields 0, so a first visit animates every star already
			// earned, capped at three star effects.
			this.oldStarCount = PlayerPrefs.GetInt(chapterStarCountKey, 0);
			this.newStarCount = PlayerStageData.getCurrentStarsOfChapterIndex(GameData.singleTon().curChapter);
			this.totalStarCount = PlayerStageData.getTotalStarsOfChapterIndex(GameData.singleTon().curChapter);

			// The bar and label start from the previously seen count; showStarAnimation later
			// moves them to the new count.
			this.starBar.sliderValue = (float)this.oldStarCount / this.totalStarCount;
			
			this.labelStarCount.text = this.oldStarCount + "/" + this.totalStarCount;
		}
		else
		{
			this.chapterStarCountKey = GameData.singleTon().playerData.playerID + GameData.singleTon().ipAdd + "_ChapterStarCount_" + GameData.singleTon().curChapter;
			
			this.oldStarCount = PlayerPrefs.GetInt(chapterStarCountKey, 0);
			this.newStarCount = PlayerStageData.getCurrentStarsOfChapterIndex(GameData.singleTon().curChapter);
			this.totalStarCount = PlayerStageData.getTotalStarsOfChapterIndex(GameData.singleTon().curChapter);
			
			this.starBar.sliderValue = (float)this.oldStarCount / this.totalStarCount;
			
			this.labelStarCount.text = this.oldStarCount + "/" + this.totalStarCount;
		}

		// Tips left from an earlier tab or chapter are destroyed before fillChapterTask creates
		// fresh ones.
		View_StageRewardTip[] rTaskTips = this.taskBar.GetComponentsInChildren<View_StageRewardTip>();
		for (int i = 0; i < rTaskTips.Length; i++)
		{
			Destroy(rTaskTips[i].gameObject);
		}
		
		this.fillChapterTask();
		
		// Only a rise in stars is animated; otherwise the tips take their final state at once. The
		// guide is shown on both paths, after the animation in the first case.
		if(this.oldStarCount < this.newStarCount)
		{
			StartCoroutine("showStarAnimation");
		}
		else
		{
			this.setTasksStateByStarCount(this.newStarCount);
			//新手引导
			if(GuideMananger.Instance.Enabled)
			{
				GuideMananger.Instance.ShowGuide();
			}
		}
	}

	public override void closeView()
	{
		GameData.singleTon().focusChapter = false;
		GameData.singleTon().isSweeping = false;

		base.closeView();
	}

	/// <summary>
	/// Plays newly earned stars. The tips first show the old state and maskPart stays visible
	/// during the sequence, then the bar and label roll to the new count. The new count is written
	/// to PlayerPrefs only at the end, so a run that stops early plays again on the next visit.
	/// </summary>
	IEnumerator showStarAnimation()
	{
		this.setTasksStateByStarCount(this.oldStarCount);
		this.maskPart.SetActive(true);

		// At most three star effects play: 5 new stars still give 3, each followed by a 0.3 s wait
		// and a chest sound.
		int tDeltaStarCount = Mathf.Clamp(this.newStarCount - this.oldStarCount, 0, 3);
		for (int i = 0; i < tDeltaStarCount; i++)
		{
			Instantiate(Resources.Load("Effects/prefab/ui_eff/star_add/star_eff"));
			yield return new WaitForSeconds(0.3f);
			GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
		}

		yield return new WaitForSeconds(0.6f);

		// The slider and the number roller both run for 0.5 s, which the following wait matches
		// before the final state is applied.
		this.starBar.GetComponent<SliderController>().slideTo((float)this.newStarCount / this.totalStarCount, 0.5f, (float)this.oldStarCount / this.totalStarCount);
		this.labelStarCount.GetComponent<NumberRoller>().suffix = "/" + this.totalStarCount;
		this.labelStarCount.GetComponent<NumberRoller>().rollNumber(this.oldStarCount, this.newStarCount, 0.5f, 1);

		yield return new WaitForSeconds(0.5f);

		PlayerPrefs.SetInt(this.chapterStarCountKey, this.newStarCount);
		this.maskPart.SetActive(false);
		this.setTasksStateByStarCount(this.newStarCount);

		//新手引导
		if(GuideMananger.Instance.Enabled)
		{
			GuideMananger.Instance.ShowGuide();
		}
	}

	/// <summary>
	/// Sends the claim request for a chapter star task and shows the waiting indicator;
	/// refreshChapterTask hides it when the playerTaskData event arrives.
	/// </summary>
	void takeTaskReward(int pIndex)
	{
		PopViewManager.showWaiting(true);
		TaskDataRequester.requestTaskTakeRewardData(this.tasks[pIndex].taskID);
	}

	/// <summary>
	/// Opens the detail list for the tip at pIndex; its take event calls takeTaskReward with the
	/// same index into tasks.
	/// </summary>
	void checkTask(int pIndex)
	{
		this.stageRewardList = NGUITools.AddChild(base.gameObject, Resources.Load("View_UI/View_Battles/View_Stage/View_StageReward/View_StageRewardDetailList") as GameObject).GetComponent<View_StageRewardDetailList>();
		this.stageRewardList.initView_StageRewardDetailList(this.tasks[pIndex], pIndex);
		this.stageRewardList.takeEvent += this.takeTaskReward;
	}

	/// <summary>
	/// Runs on task data updates: it refreshes an open detail list and hides the tips whose task is
	/// now taken. Tips and tasks share indices because fillChapterTask builds them in the same
	/// order.
	/// </summary>
	void refreshChapterTask()
	{
		PopViewManager.showWaiting(false);

		if (this.stageRewardList != null)
		{
			this.stageRewardList.updateState();
		}

		for (int i = 0; i < this.taskTips.Count; i++)
		{
			if (PlayerTaskData.isTaskTaken(this.tasks[i].taskID))
			{
				this.taskTips[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Both branches do the same work: load the chapter's star tasks and create one tip per task on
	/// taskBar. Tips of tasks already taken are created but hidden.
	/// </summary>
	void fillChapterTask()
	{
		if(PrototypeParser.isJingYing)
		{
			tasks = TaskPrototype.getStarTaskOfChapter(GameData.singleTon().stagePrototype.chapters[GameData.singleTon().curChapter].chapterID);
			
			taskTips = new List<View_StageRewardTip>();
			for (int i = 0; i < this.tasks.Count; i++)
			{
				View_StageRewardTip tStageRewardTip = NGUITools.AddChild(this.taskBar.gameObject, Resources.Load("View_UI/View_Battles/View_Stage/View_StageReward/View_StageRewardTip") as GameObject).GetComponent<View_StageRewardTip>();
				
				// Tips sit along a 740-unit bar in proportion to the stars they need: a condition
				// of 15 out of 30 total stars places the tip at x = 370.
				float tPercent = (float)this.tasks[i].taskCondition / this.totalStarCount;
				tStageRewardTip.transform.localPosition = new Vector3(740 * tPercent, 0, 0);
				tStageRewardTip.index = i;
				tStageRewardTip.initView_StageRewardTip(this.tasks[i].rewards);
				tStageRewardTip.checkEvent += this.checkTask;
				
				if (PlayerTaskData.isTaskTaken(this.tasks[i].taskID))
				{
					tStageRewardTip.gameObject.SetActive(false);
				}
				
				this.taskTips.Add(tStageRewardTip);
			}
		}
		else
		{
			tasks = TaskPrototype.getStarTaskOfChapter(GameData.singleTon().stagePrototype.chapters[GameData.singleTon().curChapter].chapterID);
			
			taskTips = new List<View_StageRewardTip>();
			for (int i = 0; i < this.tasks.Count; i++)
			{
				View_StageRewardTip tStageRewardTip = NGUITools.AddChild(this.taskBar.gameObject, Resources.Load("View_UI/View_Battles/View_Stage/View_StageReward/View_StageRewardTip") as GameObject).GetComponent<View_StageRewardTip>();
				
				float tPercent = (float)this.tasks[i].taskCondition / this.totalStarCount;
				tStageRewardTip.transform.localPosition = new Vector3(740 * tPercent, 0, 0);
				tStageRewardTip.index = i;
				tStageRewardTip.initView_StageRewardTip(this.tasks[i].rewards);
				tStageRewardTip.checkEvent += this.checkTask;
				
				if (PlayerTaskData.isTaskTaken(this.tasks[i].taskID))
				{
					tStageRewardTip.gameObject.SetActive(false);
				}
				
				this.taskTips.Add(tStageRewardTip);
			}
		}
	}
	
	/// <summary>
	/// A tip becomes active once pCount reaches its star condition; its taken state comes from
	/// PlayerTaskData whatever pCount is.
	/// </summary>
	void setTasksStateByStarCount(int pCount)
	{
		for (int i = 0; i < this.taskTips.Count; i++)
		{
			this.taskTips[i].setActive(pCount >= this.tasks[i].taskCondition);
			this.taskTips[i].setTaken(PlayerTaskData.isTaskTaken(this.tasks[i].taskID));
		}
	}

	/// <summary>
	/// Runs on stage data updates and refills the panel for the row selected in the current mode.
	/// </summary>
	void refreshStageInformation()
	{
		if(PrototypeParser.isJingYing)
		{
			fillStageInformation(stages[this.currentIndex_JingYing]);
		}
		else
		{
			fillStageInformation(stages[this.currentIndex]);
		}
	}

	/// <summary>
	/// Fills the side panel for one stage: challenge count, order, gold and exp rewards, drop
	/// icons, boss model, and the fight and sweep buttons.
	/// </summary>
	void fillStageInformation(Stage pStage)
	{
		PlayerStage tPlayerStage = PlayerStageData.getPlayerStageData(pStage.stageID);

		this.labelCount.text = tPlayerStage.chanllengeCount + "/" + pStage.maxChallengeCount;
		this.labelOrder.text = GameData.singleTon().playerData.currentOrder + "/" + GameData.singleTon().playerData.maxOrder;
		this.labelMoney.text = pStage.rewardGold.ToString();
		this.labelExp.text = pStage.rewardExp.ToString();

		this.labelStageName.text = pStage.stageName;
		
		this.spriteStage.spriteName = pStage.sceneName;

		this.dropItems = pStage.dropItems;
		if (this.dropItems.Count <= 0)
		{
			rewardPart.SetActive(false);
		}
		else
		{
			rewardPart.SetActive(true);
		}

		// Each icon slot is hidden first, then slots that have a matching drop item are shown, so
		// slots past the drop count stay hidden.
		for (int i = 0; i < this.spriteItemIcons.Length; i++)
		{
			this.spriteItemIcons[i].transform.parent.gameObject.SetActive(false);
			
			if(i < this.dropItems.Count)
			{
				this.spriteItemIcons[i].transform.parent.gameObject.SetActive(true);

				ItemData tItemData = ItemPrototype.getItemDataByID(this.dropItems[i].itemID);

				this.spriteItemIcons[i].atlas = ResourceLoader.loadAtlasByItemType((ItemType)tItemData.type);

				this.spriteItemIcons[i].spriteName = tItemData.itemIcon;
			}
		}
		if (this.curHeroTrans != null)
		{
			MonoBehaviour.Destroy(this.curHeroTrans.gameObject);
		}
		
		// The boss model is reparented to heroTrans with a zeroed local transform and moved to
		// layer 20.
		GameObject tHeroObject = ResourceLoader.loadCharacterModel(pStage.bossModelID, false);
		tHeroObject.GetComponent<HeroStandBy>().init();
		this.curHeroTrans = tHeroObject.transform;
		this.curHeroTrans.parent = this.heroTrans;
		this.curHeroTrans.localPosition = Vector3.zero;
		this.curHeroTrans.localRotation = Quaternion.Euler(0, 0, 0);
		this.curHeroTrans.localScale = Vector3.one;
		tHeroObject.GetComponent<HeroStandBy>().changeLayerTo(20);

		this.fightActive.SetActive(true);
		// Sweep is enabled only for stages cleared with at least three stars; fight is enabled in
		// every case.
		if(tPlayerStage.starLevel >= 3)
		{
			this.sweepActive.SetActive(true);
			this.sweepInactive.SetActive(false);
		}
		else
		{
			this.sweepActive.SetActive(false);
			this.sweepInactive.SetActive(true);
		}
	}


	void refreshOrder()
	{
		this.labelOrder.text = GameData.singleTon().playerData.currentOrder + "/" + GameData.singleTon().playerData.maxOrder;
	}

	
	/// <summary>
	/// Table load-finish callback: recomputes the last passed stage, then selects the remembered
	/// stage for the current mode, or the last passed stage when the remembered index lies beyond
	/// it.
	/// </summary>
	void chooseLastPassedStage()
	{
		this.lastPassedStageIndex = stages.Count - 1;
		
		for (int i = 0; i < stages.Count; i++)
		{
			if (!PlayerStageData.isStageTaken(stages[i].stageID))
			{
				this.lastPassedStageIndex = i - 1;
				break;
			}
		}

		if(PrototypeParser.isJingYing)
		{
			if(GameData.singleTon().curStage_JingYing > this.lastPassedStageIndex)
			{
				this.chooseStage(this.lastPassedStageIndex);
			}
			else
			{
				this.chooseStage(GameData.singleTon().curStage_JingYing);
			}
		}
		else
		{
			if(GameData.singleTon().curStage > this.lastPassedStageIndex)
			{
				this.chooseStage(this.lastPassedStageIndex);
			}
			else
			{
				this.chooseStage(GameData.singleTon().curStage);
			}
		}
	}
	
	void chooseStageByStr(string pIndexStr)
	{
		this.chooseStage(int.Parse(pIndexStr));
	}
	
	/// <summary>
	/// Moves the highlight from the previous cell to pIndex, stores the choice in GameData for the
	/// current mode and fills the panel. pIndex is used directly as an index into both the table
	/// cells and stages.
	/// </summary>
	void chooseStage(int pIndex)
	{
		if(PrototypeParser.isJingYing)
		{
			View_StageCell tLastStageCell = null;
			if (this.currentIndex_JingYing > -1)
			{
				tLastStageCell = (View_StageCell)this.stageTable.getCells()[this.currentIndex_JingYing];
				tLastStageCell.setChoosed(false);
			}
			
			this.currentIndex_JingYing = pIndex;
			
			View_StageCell tCurrentCell = (View_StageCell)this.stageTable.getCells()[this.currentIndex_JingYing];
			tCurrentCell.setChoosed(true);

			GameData.singleTon().curStage_JingYing = pIndex;
			
			this.fillStageInformation(this.stages[pIndex]);
		}
		else
		{
			View_StageCell tLastStageCell = null;
			if (this.currentIndex > -1)
			{
				tLastStageCell = (View_StageCell)this.stageTable.getCells()[this.currentIndex];
				tLastStageCell.setChoosed(false);
			}
			
			this.currentIndex = pIndex;
			
			View_StageCell tCurrentCell = (View_StageCell)this.stageTable.getCells()[this.currentIndex];
			tCurrentCell.setChoosed(true);

			GameData.singleTon().curStage = pIndex;
			
			this.fillStageInformation(this.stages[pIndex]);
		}
	}
	
	/// <summary>
	/// Opens a detail popup for the drop item at the parsed index: equipment and skills by their
	/// prototype, a piece by the skill it belongs to. Other item types open nothing.
	/// </summary>
	void checkItem(string pIndex)
	{
		int tIndex = Int32.Parse(pIndex);
		
		ItemData tItemData = ItemPrototype.getItemDataByID(this.dropItems[tIndex].itemID);
		BaseView tChest = null;
		if (tItemData.type == (int)ItemType.equipment)
		{
			tChest = PopViewManager.openView_EquipmentDetail(tItemData.prototypeID, 1, 0, 0, string.Empty, string.Empty, false, false);
		}
		else if (tItemData.type == (int)ItemType.skill)
		{
			tChest = PopViewManager.openView_SkillDetail(tItemData.prototypeID, 1, string.Empty, string.Empty, false, false);
		}
		else if (tItemData.type == (int)ItemType.piece)
		{
			PieceData tPieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, tItemData.prototypeID);
			SkillData tSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, tPieceData.skillID);
			tChest = PopViewManager.openView_SkillDetail(tSkillData.skillID, 1, string.Empty, string.Empty, false, false);
		}

		// The popup is placed 200 units lower in z than this view.
		if (tChest != null)
		{
			tChest.transform.localPosition = new Vector3(0, 0, base.transform.localPosition.z - 200f);
		}
	}
	
	/// <summary>
	/// Requests battle data for the current stage; the battleStageDetailData event then runs
	/// startGame.
	/// </summary>
	void fight()
	{
		PopViewManager.showWaiting(true);
		BattleDataRequester.requestBattleStageData(StagePrototype.getCurStageId());
	}
	
	/// <summary>
	/// A sweep needs at least one order point and a remaining challenge count. When either is
	/// missing, the matching purchase prompt opens and no sweep view is created.
	/// </summary>
	void sweep()
	{
		if(GameData.singleTon().playerData.currentOrder <= 0)
		{
			PopViewManager.showWaiting(false);
			PopViewManager.ShowFastBuyOrderTipView(true);
			return;
		}
		if (PlayerStageData.isStageFull(StagePrototype.getCurStageId()))
		{
			PopViewManager.showWaiting(false);
			PopViewManager.showBuyStageChallengeTipView(StagePrototype.getCurStageId(), true);
			
			return;
		}
		View_Sweep tSweep = NGUITools.AddChild(base.gameObject, Resources.Load("View_UI/View_Battles/View_Stage/View_Sweep/View_Sweep") as GameObject).GetComponent<View_Sweep>();
		tSweep.initView_Sweep(StagePrototype.getCurStageId());
	}
	
	void startGame()
	{
		GameData.singleTon().isReplay = false;
	}

	/// <summary>
	/// Row count given to the table; only open stages become rows.
	/// </summary>
	public int numberOfCellInTableView(UITable table)
	{
		return this.openCount;
	}

	/// <summary>
	/// Builds one stage cell. Rows before the last open row are passed stages and get star level
	/// plus choose and fight handlers. The last open row is the first untaken stage and shows as a
	/// blank cell, unless it is the chapter's final stage and already taken.
	/// </summary>
	public OWTableViewCell configCellAtIndex(UITable table, int index)
	{
		View_StageCell tStageCell = NGUITools.AddChild(table.gameObject, Resources.Load("View_UI/View_Battles/View_Stage/View_StageList/View_StageCell") as GameObject).GetComponent<View_StageCell>();
		
		if (index < (this.openCount - 1))
		{
			Stage tStage = this.stages[index];
			
			PlayerStage tPlayerStage = PlayerStageData.getPlayerStageData(tStage.stageID);
			
			tStageCell.configView_StageCell(tStage.stageName, tStage.bossIcon, tPlayerStage.starLevel, tStage.stageType);
			tStageCell.chooseEvent += this.chooseStage;
			tStageCell.fightEvent += this.fight;
		}
		else if (index == (this.openCount - 1))
		{
			// When every stage is taken, openCount equals stages.Count and the final row holds a
			// taken stage, so it gets full data: 10 taken stages give openCount 10, and row 9 is
			// set up normally.
			if (index == this.stages.Count - 1)
			{
				Stage tStage = this.stages[index];

				if (PlayerStageData.isStageTaken(tStage.stageID))
				{
					PlayerStage tPlayerStage = PlayerStageData.getPlayerStageData(tStage.stageID);
					
					tStageCell.configView_StageCell(tStage.stageName, tStage.bossIcon, tPlayerStage.starLevel, tStage.stageType);
					tStageCell.chooseEvent += this.chooseStage;
					tStageCell.fightEvent += this.fight;
				}
				else
				{
					tStageCell.configView_StageCell();
				}
			}
			else
			{
				tStageCell.configView_StageCell();
			}
		}
		
		return tStageCell;
	}
}
