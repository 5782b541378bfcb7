/*
 * Lists the player's skills in a paged table filtered by tab and masks, and routes row actions to
 * detail, upgrade, recycle or pick flows. Choosing a tab sets the type filter and requests fresh
 * skill data. The playerSkillData event registered in OnEnable then runs refreshList, which
 * rebuilds skills and reloads the table. The table pulls counts and cells through the delegate
 * methods, and cell events come back as indexes into skills. Popups turn swipe paging off while
 * they are open and turn it back on from their closeEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_SkillList : BaseView , PageTableViewDelegate
{
	public GameObject improveGuide;

	public PageTableView skillTable;

	public TabView tabView;

	public GameObject title;

	public UILabel labelSP;

	public UILabel labelPage;

	public GameObject[] nullCells;

	public GameObject clearTrashButton;

	/// <summary>
	/// Filtered rows; cell indexes and currentIndex point into this list. refreshList rebuilds it,
	/// and it is null before the first refresh.
	/// </summary>
	private List<PlayerSkill> skills;

	/// <summary>
	/// Skill prototype IDs to hide; null means no masking.
	/// </summary>
	private List<int> maskIDs;

	private View_SkillListType cellType;

	/// <summary>
	/// Player skill index of the skill being replaced in Choose mode; it is dropped from the list
	/// and serves as the baseline for the better sign. 0 turns the better sign off.
	/// </summary>
	private long maskSkillIndex;

	/// <summary>
	/// Type filter; errorInt means all types. Every tab choice overwrites it, replacing the value
	/// passed at init.
	/// </summary>
	private int skillType = -1;

	private bool turningEnable = true;

	private int currentTab;

	/// <summary>
	/// Row last chosen or checked; the recycle and improve handlers act on skills[currentIndex].
	/// </summary>
	private int currentIndex;

	private int trashQuality;

	/// <summary>
	/// Level needed to show the clear trash button, e.g. 15 shows it and 14 hides it.
	/// </summary>
	private int clearTrashLevelLimit = 15;

	public event EventWithLong chooseEvent;

	public event EventWithLong checkEvent;

	void OnEnable()
	{
		FingerGestures.OnSwipe += swipeToTurnPage;
		
		GameData.singleTon().registerEvent(CommandName.playerData,refreshSP);
		
		GameData.singleTon().registerEvent(CommandName.playerSkillData,refreshList);
	}

	new void OnDisable()
	{
		FingerGestures.OnSwipe -= swipeToTurnPage;

		GameData.singleTon().unregisterEvent(CommandName.playerData,refreshSP);
		
		GameData.singleTon().unregisterEvent(CommandName.playerSkillData,refreshList);
	}

	public void initView_SkillList(int pSkillType = -1,View_SkillListType pType = View_SkillListType.Normal,long pSkillIndex = 0 , List<int> pMaskIDs = null)
	{
		transform.localPosition = new Vector3(0f,0f,-500f);

		initView();

		cellType = pType;

		skillType = pSkillType;

		maskSkillIndex = pSkillIndex;
		
		maskIDs = pMaskIDs;

		skillTable.setDelegate(this,4,1);

		tabView.chooseEvent += chooseTab;

		tabView.setChoosedTab(0);

		// The quick link flag is reset on use, so the improve guide shows once per link, and only
		// in Normal mode.
		if(cellType == View_SkillListType.Normal && GameData.singleTon().isFromQuickLink)
		{
			GameData.singleTon().isFromQuickLink = false;
			
			showImproveGuide();
		}

		if(GameData.singleTon().playerData.playerLevel >= clearTrashLevelLimit)
		{
			clearTrashButton.SetActive(true);
		}
		else
		{
			clearTrashButton.SetActive(false);
		}
		
		refreshSP();
	}

	/// <summary>
	/// Leaving a Normal list that holds unseen skills clears their new state and resorts the data
	/// before the base close. It also refreshes notification signs when a top manager exists.
	/// </summary>
	public override void closeView()
	{
		if(cellType == View_SkillListType.Normal && PlayerSkillData.hasNew())
		{
			PlayerSkillData.clearNewState();
			
			PlayerSkillData.sort();
			
			if(GameData.singleTon().currentTopMgr != null)
			{
				GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns();
			}
		}
		
		base.closeView();
	}

	private void showImproveGuide()
	{
		improveGuide.SetActive(true);
	}
	
	private void hideImproveGuide()
	{
		improveGuide.SetActive(false);
	}

	private void refreshSP()
	{
		labelSP.text = NounMapper.getShortNumber(GameData.singleTon().playerData.skillSpoint);
	}

	/// <summary>
	/// Only sends the request; refreshList later rebuilds the list and hides the waiting indicator.
	/// </summary>
	private void refreshSkillData()
	{
		PopViewManager.showWaiting();
		
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerSkillData);
	}

	/// <summary>
	/// Keeps a skill unless its skillID is in maskIDs or, with a type filter set, its prototype
	/// type differs. Choose mode also drops the skill whose index equals maskSkillIndex, but only
	/// in the type-filtered branch. E.g. maskIDs {101} drops every skill with ID 101 in either
	/// mode.
	/// </summary>
	private void refreshList()
	{
		PopViewManager.showWaiting(false);

		skills = new List<PlayerSkill>();

		bool _pass = true;

		if(cellType == View_SkillListType.Normal)
		{
			foreach(PlayerSkill playerSkill in GameData.singleTon().playerSkillData.playerSkills)
			{
				_pass = true;
				
				if(maskIDs != null)
				{
					foreach(int i in maskIDs )
					{
						if(playerSkill.skillID == i)
						{
							_pass = false;
							
							break;
						}
					}	
				}
				
				if(skillType == Pub_AutoID.errorInt)
				{
					if(_pass)
					{
						skills.Add(playerSkill);
					}
				}
				else
				{
					SkillData _skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,playerSkill.skillID);
					
					if(_skillData.skillType != skillType)
					{
						_pass = false;
					}
					
					if(_pass)
					{
						skills.Add(playerSkill);
					}
				}
			}
		}
		else if(cellType == View_SkillListType.Choose)
		{
			foreach(PlayerSkill playerSkill in GameData.singleTon().playerSkillData.playerSkills)
			{
				_pass = true;
				
				if(maskIDs != null)
				{
					foreach(int i in maskIDs )
					{
						if(playerSkill.skillID == i)
						{
							_pass = false;
							
							break;
						}
					}	
				}
				
				if(skillType == Pub_AutoID.errorInt)
				{
					if(_pass)
					{
						skills.Add(playerSkill);
					}
				}
				else
				{
					SkillData _skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,playerSkill.skillID);
					
					if(_skillData.skillType != skillType || playerSkill.skillIndex == maskSkillIndex)
					{
						_pass = false;
					}
					
					if(_pass)
					{
						skills.Add(playerSkill);
					}
				}
			}
		}
		
		skillTable.reloadData();
	}

	/// <summary>
	/// Shows the first pNullNum placeholders and hides the rest; e.g. 2 shows cells 0 and 1 and
	/// hides 2 and 3. nullCells needs at least four entries.
	/// </summary>
	private void setNull(int pNullNum)
	{
		for(int i = 0; i < 4; i++)
		{
			nullCells[i].SetActive(false);
			
			if(pNullNum > 0)
			{
				if(i < pNullNum)
				{
					nullCells[i].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Ignored while a popup has turned paging off, or when the swipe starts in the top or bottom
	/// 15% of the screen height; e.g. on a 1000-pixel screen only starts between 150 and 850 turn
	/// pages.
	/// </summary>
	private void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if(!turningEnable)
		{
			return;
		}
				
		if(startPos.y > Screen.height * 0.85F || startPos.y < Screen.height * 0.15F)
		{
			return;
		}

		if(direction == FingerGestures.SwipeDirection.Left)
		{
			skillTable.nextPage();
		}
		else if(direction == FingerGestures.SwipeDirection.Right)
		{
			skillTable.lastPage();
		}
	}
	
	private void enableTurn()
	{
		turningEnable = true;
	}
	
	private void disableTurn()
	{
		turningEnable = false;
	}
	
	/// <summary>
	/// Tabs 0, 1 and 2 map to all, battle and material; any other tab keeps the previous filter.
	/// The table is reset before the request so paging starts over.
	/// </summary>
	private void chooseTab(int pTab)
	{
		currentTab = pTab;
		
		skillTable.reset();
		
		if(pTab == 0)
		{
			skillType = Pub_AutoID.errorInt;
		}
		else if(pTab == 1)
		{
			skillType = SkillTypeSign.skillTypeBattle;
		}
		else if(pTab == 2)
		{
			skillType = SkillTypeSign.skillTypeMaterial;
		}

		refreshSkillData();
	}

	/// <summary>
	/// int.Parse throws on non-numeric text. Reached by name, with no caller in this code.
	/// </summary>
	private void chooseSkillByStr(string pIndexStr)
	{
		chooseSkill(int.Parse(pIndexStr));

		hideImproveGuide();
	}

	/// <summary>
	/// Normal mode opens the upgrade view for the row; Choose mode reports the row's player skill
	/// index and closes the list.
	/// </summary>
	private void chooseSkill(int pIndex)
	{
		currentIndex = pIndex;

		if(cellType == View_SkillListType.Normal)
		{
			improveSkill();
		}
		else if(cellType == View_SkillListType.Choose)
		{
			if(chooseEvent!=null)
			{
				chooseEvent(skills[pIndex].skillIndex);
			}
			
			closeView();
		}
	}

	/// <summary>
	/// checkEvent fires in both modes before any popup opens. Normal mode shows Recycle only for
	/// unequipped skills, plus Improve; Choose mode shows neither button.
	/// </summary>
	private void checkSkill(int pIndex)
	{
		currentIndex = pIndex;

		if(checkEvent!=null)
		{
			checkEvent(skills[pIndex].skillIndex);
		}

		if(cellType == View_SkillListType.Normal)
		{
			PlayerSkill _skillDetail = skills[currentIndex];

			disableTurn();

			View_SkillDetail skillDetail = PopViewManager.openView_SkillDetail(_skillDetail.skillID,_skillDetail.skillLevel,Localization.instance.Get("SkillList_Recycle"),Localization.instance.Get("SkillList_Improve"), _skillDetail.heroID == Pub_AutoID.errorInt,true);

			// Places the card 100 units past the list in z, e.g. a list at -500 puts it at -600.
			skillDetail.transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z - 100f); 

			skillDetail.leftFunctionEvent += recycleSkill;
			
			skillDetail.rightFunctionEvent += improveSkill;

			skillDetail.closeEvent += enableTurn;
		}
		else if(cellType == View_SkillListType.Choose)
		{
			PlayerSkill _skillDetail = skills[currentIndex];

			disableTurn();
			
			View_SkillDetail skillDetail = PopViewManager.openView_SkillDetail(_skillDetail.skillID,_skillDetail.skillLevel,string.Empty,string.Empty,false,false);
			
			skillDetail.transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z - 100f); 

			skillDetail.closeEvent += enableTurn;
		}
	}

	private void recycleSkill()
	{
		PlayerSkill _playerSkill = PlayerSkillData.getPlayerSkillData(skills[currentIndex].skillIndex);

		disableTurn();

		TipRecycleSkillView recycleSkillView = PopViewManager.showTipRecycleSkillView(_playerSkill.skillID);

		recycleSkillView.sureEvent += sureRecycleSkill;

		recycleSkillView.closeEvent += enableTurn;
	}

	private void sureRecycleSkill()
	{
		PopViewManager.showWaiting();

		SkillDataRequester.requestSkillRecycleData(skills[currentIndex].skillIndex);
	}

	/// <summary>
	/// A locked upgrade shows the limit message and returns before paging is turned off.
	/// </summary>
	private void improveSkill()
	{
		if(!GameLimit.isLimitReleased(FunctionLimit.skillUpgrade))
		{
			PopViewManager.showError(true,GameLimit.getLimitMessage(FunctionLimit.skillUpgrade));
			
			return;
		}
		
		disableTurn();
		
		BaseView skillUpgrade = PopViewManager.openView_SkillUpgrade(skills[currentIndex].skillIndex);

		skillUpgrade.closeEvent += enableTurn;
	}

	/// <summary>
	/// The quality picks the localization key, e.g. "2" asks with SkillList_ClearTrash2, and is
	/// kept for sureClearTrash.
	/// </summary>
	private void clearTrash(string pQualityStr)
	{
		trashQuality = int.Parse(pQualityStr);

		disableTurn();

		TipChooseView tipChooseView = PopViewManager.showTipChoose(Localization.instance.Get("SkillList_ClearTrash" + trashQuality));

		tipChooseView.sureEvent += sureClearTrash;
		
		tipChooseView.closeEvent += enableTurn;
	}

	/// <summary>
	/// Scans only the current filtered list. A skill qualifies at the chosen quality, level 1 or
	/// below and unequipped; all matches go in one request, or the no trash message shows.
	/// </summary>
	private void sureClearTrash()
	{
		List<long> _recycleSkills = new List<long>();
		
		foreach(PlayerSkill skill in skills)
		{
			if(SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,skill.skillID).quality == trashQuality && skill.skillLevel <= 1 && skill.heroID == Pub_AutoID.errorInt)
			{
				_recycleSkills.Add(skill.skillIndex);
			}
		}

		if(_recycleSkills.Count > 0)
		{
			PopViewManager.showWaiting();
			
			SkillDataRequester.requestSkillRecycleData(_recycleSkills);
		}
		else
		{
			PopViewManager.showError(true,Localization.instance.Get("SkillList_NoTrash"));
		}
	}

	public int numberOfCellInTableView(PageTableView pPageTable)
	{
		return skills.Count;
	}

	/// <summary>
	/// Each cell is a fresh prefab instance. In Choose mode with a mask skill, the better sign
	/// shows when this row's quality is strictly higher, e.g. 3 over 2 but not 2 over 2.
	/// </summary>
	public PageTableViewCell configCellAtIndex(PageTableView pPageTable,int pIndex)
	{
		View_SkillCell skillCell = ((GameObject)Instantiate(Resources.Load("View_UI/View_Skills/View_SkillList/View_SkillCell"))).GetComponent<View_SkillCell>();

		skillCell.configView_SkillCell(skills[pIndex].skillIndex,cellType);
		
		skillCell.chooseEvent += chooseSkill;
		
		skillCell.checkEvent += checkSkill;

		if(cellType == View_SkillListType.Choose)
		{
			if (maskSkillIndex != 0)
			{
				PlayerSkill _maskSkillIndex = PlayerSkillData.getPlayerSkillData (maskSkillIndex);
				
				SkillData _maskSkillPrototype = SkillPrototype.getSkillPrototype (GameData.singleTon ().skillPrototype, _maskSkillIndex.skillID);
				
				PlayerSkill _skill = skills[pIndex];
				
				SkillData _skillPrototype = SkillPrototype.getSkillPrototype (GameData.singleTon ().skillPrototype, _skill.skillID);

				skillCell.enableStateBetter(_skillPrototype.quality > _maskSkillPrototype.quality);
			}
		}
		else if(cellType == View_SkillListType.Normal)
		{
			skillCell.enableStateNew(skills[pIndex].isNew);
		}

		return skillCell;
	}

	/// <summary>
	/// Page label reads current/total, e.g. "2/5", or "0/0" when there are no pages.
	/// </summary>
	public void finishLoad(PageTableView pPageTable,int pNullCount)
	{
		setNull(pNullCount);

		if(skillTable.totalPage > 0)
		{
			labelPage.text = skillTable.currentPageIndex + "/" + skillTable.totalPage;		
		}
		else
		{
			labelPage.text = "0/0";
		}
	}
}
