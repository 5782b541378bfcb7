/*
 * Builds the world map's chapter and function markers from the children of levelContainer, then
 * routes taps on them: chapter taps open a stage list popup, and function taps open a feature view
 * through funcMgr. initCities fills the levels and functions arrays that the other methods index,
 * so it has to run first. When the player reaches a new chapter, writeChapter plays a timed reveal
 * of its marker with the UI locked. A PlayerPrefs flag makes that reveal play only once. Closing a
 * stage list restores the map and tries the reveal again.
 */
using UnityEngine;
using System.Collections;

public class ChapterChoose : MonoBehaviour {

	public FunctionManager funcMgr;
	public MapDragComponent mapDragCom;
	public LevelClicker levelClicker;
	public Transform levelContainer;
	public GameObject[] quickButtons;
	
	/// <summary>
	/// Indexed by chapter number minus one; slots with no matching child stay null.
	/// </summary>
	private LevelElement[] levels;
	private LevelElement[] functions;
	
	void OnEnable()
	{
		// Removed in OnDestroy rather than OnDisable, so box states keep refreshing on task data
		// changes while the object is inactive.
		GameData.singleTon().registerEvent(CommandName.playerTaskData,updateChapterBox);
		int lastChapter = PlayerStageData.getLastChapterIndex();
		if(levels != null)
		{
			if(levels[lastChapter] != null)
			{
				levels[lastChapter].setChoosed(true);
			}
		}	
		
		if(!GameData.singleTon().focusChapter)
		{
			writeChapter();
		}
	}
	
	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerTaskData,updateChapterBox);
	}

	public void initCities()
	{
		// Fixed capacities: each child's two-digit suffix minus one must fall in 0..29 for levels
		// and 0..4 for functions.
		levels = new LevelElement[30];
		functions = new LevelElement[5];
		string tempStr = string.Empty;
		int levelIndex = 0;
		string tempPreStr = string.Empty;
		foreach(LevelElement temp in levelContainer.GetComponentsInChildren<LevelElement>())
		{			
			tempStr = temp.gameObject.name;
			// The name is split into a prefix and a two-digit number: "level07" gives prefix
			// "level" and slot 6. Other prefixes are ignored.
			tempPreStr = tempStr.Substring(0,tempStr.Length - 2);
			if(tempPreStr.Equals("level"))
			{
				bool success = int.TryParse(tempStr.Substring(tempStr.Length - 2,2),out levelIndex);
				if(!success)
				{
					Debug.LogError("level name error!!!!");
					continue;
				}
				levelIndex-=1;
				temp.configLevelElement(levelIndex,PlayerStageData.isChapterTaken(levelIndex),PlayerStageData.isChapterTaken(levelIndex),PlayerStageData.isChapterTaken(levelIndex));
				temp.setStarSign(PlayerStageData.getCurrentStarsOfChapterIndex(levelIndex),PlayerStageData.getTotalStarsOfChapterIndex(levelIndex));
				levels[levelIndex] = temp;
				temp.readyEvent += chooseChapter;
			}
			else if(tempPreStr.Equals("function"))
			{
				bool success = int.TryParse(tempStr.Substring(tempStr.Length - 2,2),out levelIndex);
				if(!success)
				{
					Debug.LogError("function level name error!!!!");
					continue;
				}
				levelIndex-=1;
				temp.configLevelElement(levelIndex,false,true,false);
				temp.readyEvent += chooseBattle;
				functions[levelIndex] = temp;
			}
		}
		
		// Per player, server address and device, so each function's first-show flag is stored
		// separately.
		GameData.singleTon().keyNamePrefix = GameData.singleTon().playerData.playerID + GameData.singleTon().ipAdd + Device.UUID + "_Function_";
		// Ends as the highest released function in the order checked below; only that one can get
		// the first-show highlight.
		int lastFuncIndex = -1;
		if(GameLimit.isLimitReleased(FunctionLimit.arena))
		{
			functions[0].setActive(true);
			quickButtons[0].SetActive(true);
			lastFuncIndex = 0;
		}
		if(GameLimit.isLimitReleased(FunctionLimit.treasureHunt))
		{
			functions[1].setActive(true);
			quickButtons[1].SetActive(true);
			lastFuncIndex = 1;
		}
		if(GameLimit.isLimitReleased(FunctionLimit.fightThrough))
		{
			functions[2].setActive(true);
			quickButtons[2].SetActive(true);
			lastFuncIndex = 2;
		}
		if(GameLimit.isLimitReleased(FunctionLimit.boss))
		{
			functions[3].setActive(true);
			quickButtons[3].SetActive(true);
			lastFuncIndex = 3;
		}
		if(GameLimit.isLimitReleased(FunctionLimit.advanture))
		{
			functions[4].setActive(true);
			quickButtons[4].SetActive(true);
			lastFuncIndex = 4;
		}
		
		// A stored 0, or no key, means the newest unlocked function has not been highlighted yet.
		if(lastFuncIndex != -1 && PlayerPrefs.GetInt(GameData.singleTon().keyNamePrefix + lastFuncIndex, 0) == 0)
		{
			functions[lastFuncIndex].firstShow();
			funcMgr.battleSigns[lastFuncIndex].SetActive(true);
		}
		
		int lastChapterIndex =  PlayerStageData.getLastChapterIndex();

		// Scrolls the map to the x position of the last reached chapter's collider.
		mapDragCom.fixLayersByAmount(levels[lastChapterIndex].GetComponentInChildren<Collider>().transform.position.x);

	}

	public void updateChapterBox()
	{
		// Null slots are skipped because not every one of the 30 entries is filled.
		foreach(LevelElement temp in levels)
		{
			if(temp != null)
			{
				temp.updateBoxState();
			}
		}
	}

	public void showChapter()
	{
		chooseChapter(GameData.singleTon().curChapter);
		
	}
	
	private void writeChapter()
	{
		int chapterIndex = PlayerStageData.getLastChapterIndex();
		// Per player, server address and chapter. It is set to 1 before the reveal starts, so the
		// reveal happens only the first time.
		string reachChapterKey = GameData.singleTon().playerData.playerID+GameData.singleTon().ipAdd+"_Chapter_" + chapterIndex;
		
		// Chapter 0 never gets the reveal.
		if(chapterIndex > 0 && PlayerPrefs.GetInt(reachChapterKey,0) == 0)
		{
			PlayerPrefs.SetInt(reachChapterKey,1);
			funcMgr.enableUI(false);
			funcMgr.disableMapExceptPic();
			// The marker starts blank and unchosen so the coroutine can write it in.
			levels[PlayerStageData.getLastChapterIndex()].setImagesAlpha(0);
			levels[PlayerStageData.getLastChapterIndex()].setChoosed(false);
			// StartCoroutine fails on an inactive GameObject, so this check is needed.
			if(gameObject.activeInHierarchy)
			{
				StartCoroutine(delayWriteChapterName());
			}
		}
		else
		{
			levels[chapterIndex].setChoosed(true);
		}
	}
	
	/// <summary>
	/// Timeline: stars hidden at 0 s, UI locked at 0.1 s, name written at 0.4 s, marker chosen and
	/// word shown at 2.0 s, stars and UI restored at 2.5 s.
	/// </summary>
	IEnumerator delayWriteChapterName()
	{
		levels[PlayerStageData.getLastChapterIndex()].showStar(false);
		yield return new WaitForSeconds(0.1f);
		funcMgr.enableUI(false);
		funcMgr.disableMapExceptPic();
		yield return new WaitForSeconds(0.3f);	
		levels[PlayerStageData.getLastChapterIndex()].writeDown();
		yield return new WaitForSeconds(1.6f);
		levels[PlayerStageData.getLastChapterIndex()].setChoosed(true);
		levels[PlayerStageData.getLastChapterIndex()].wordAppear();
		yield return new WaitForSeconds(0.5f);
		levels[PlayerStageData.getLastChapterIndex()].showStar(true);
		funcMgr.enableUI(true);
		funcMgr.enableMapExceptPic();
	}

	public void chooseChapter(int pIndex)
	{
		Debugger.print("choose chapter!!!!aaa");	
		
		// Markers beyond the prototype's chapter list do nothing.
		if(pIndex >= GameData.singleTon().stagePrototype.chapters.Count)
		{
			return;
		}

		GameData.singleTon().curChapter = pIndex;
		// Chapters 0 to 6 clear PrototypeParser.isJingYing and load the normal list. Later
		// chapters load the View_StageList_Jing prefab and leave that flag unchanged.
		if(GameData.singleTon().curChapter < 7)
		{
			PrototypeParser.isJingYing=false;
			View_StageList stageList =(NGUITools.AddChild(PopViewManager.uiRoot,Resources.Load("View_UI/View_Battles/View_Stage/View_StageList/View_StageList") as GameObject)).GetComponent<View_StageList>();
			stageList.initView();
			
			stageList.closeEvent += closeStage;
			funcMgr.disableMap();
			
			GuideMananger.Instance.ActionTarget = stageList.gameObject;
		}
		else
		{
			View_StageList stageListJing =(NGUITools.AddChild(PopViewManager.uiRoot,Resources.Load("View_UI/View_Battles/View_Stage/View_StageList/View_StageList_Jing") as GameObject)).GetComponent<View_StageList>();
			stageListJing.initView();
			
			stageListJing.closeEvent += closeStage;
			funcMgr.disableMap();
			
			GuideMananger.Instance.ActionTarget = stageListJing.gameObject;
		}
	}

	public void chooseBattle(int pIndex)
	{
		// Indices follow initCities' limit order: arena, treasure hunt, fight through, boss,
		// adventure. Other values are ignored.
		switch(pIndex)
		{
		case 0:
			funcMgr.openArenaListView();
			break;
		case 1:
			funcMgr.openTreasureHuntView();
			break;
		case 2:
			funcMgr.openFightThrough();
			break;
		case 3:
			funcMgr.openBoss();
			break;
		case 4:
			funcMgr.openAdvanture();
			break;
		}
	}
	
	private void closeStage()
	{
		GuideMananger.Instance.ActionTarget = funcMgr.gameObject;
		
		// While the guide runs, only the map object is shown and the guide resumes. Otherwise the
		// map is fully re-enabled and a pending chapter reveal may play.
		if(!GuideMananger.Instance.Enabled)
			funcMgr.enableMap();
		else{
			funcMgr.map.SetActive(true);
		}
		
		if(GuideMananger.Instance.Enabled)
			GuideMananger.Instance.ShowGuide();
		
		if(!GuideMananger.Instance.Enabled)
			writeChapter();
	}
}
