/*
 * Pages the player's heroes or hero souls through a PageTableView, acting as its delegate.
 * initView_HeroList fixes the list type and a masked hero ID. chooseTab resets the table and asks
 * the server for fresh data; the registered data events then call refreshList, which rebuilds a
 * filtered copy and reloads the table, and the table calls back numberOfCellInTableView and
 * configCellAtIndex. currentTab is shared by all of these to pick heros or heroSouls. Cell taps
 * come back as list indices and open popups or raise chooseEvent and checkEvent with hero IDs.
 * Swipe paging is paused while a popup opened from here is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class View_HeroList : BaseView, PageTableViewDelegate
{
	public event EventWithInt chooseEvent;
	public event EventWithInt checkEvent;

	public PageTableView heroTable;
	public TabView tabView;
	public GameObject title;
	public UILabel labelPage;
	/// <summary>
	/// setNull reads indices 0 to 3, so this array needs at least four entries.
	/// </summary>
	public GameObject[] nullCells;

	public UIButtonMessage soulButton;
	public GameObject heroNewSign;
	public GameObject soulNewSign;

	public GameObject decomposeButton;

	/// <summary>
	/// Rebuilt only in refreshList, and only the list for the current tab, so the other one can
	/// still be null or stale.
	/// </summary>
	private List<PlayerHero> heros;
	private List<PlayerHeroSoul> heroSouls;
	private View_HeroListType cellType;
	/// <summary>
	/// Hero excluded from the Impart and Change lists; in Change mode it is also the quality
	/// baseline for the better badge.
	/// </summary>
	private int maskHeroID;
	private int currentTab;
	private int currentIndex;
	/// <summary>
	/// Cleared when a popup opens from this list and set again by that popup's closeEvent, so
	/// swipes don't page the table behind it.
	/// </summary>
	private bool turningEnable = true;
	
	/// <summary>
	/// Hero and soul replies both go to refreshList, which reads currentTab, so either reply
	/// rebuilds whichever list is showing.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnSwipe += swipeToTurnPage;
		GameData.singleTon().registerEvent(CommandName.playerHeroData, refreshList);
		GameData.singleTon().registerEvent(CommandName.playerHeroSoulData, refreshList);
		GameData.singleTon().registerEvent(CommandName.heroBreachData, breachFinish);
		GameData.singleTon().registerEvent(CommandName.heroComposeData, composeFinish);
	}
	/// <summary>
	/// Mirrors OnEnable exactly, so a disabled view gets no swipe or data callbacks.
	/// </summary>
	void OnDisable()
	{
		FingerGestures.OnSwipe -= swipeToTurnPage;
		GameData.singleTon().unregisterEvent(CommandName.playerHeroData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.playerHeroSoulData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.heroBreachData, breachFinish);
		GameData.singleTon().unregisterEvent(CommandName.heroComposeData, composeFinish);
	}

	public void initView_HeroList(View_HeroListType pType = View_HeroListType.Normal, int pHeroID = 0)
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, - 500.0f);
		base.initView();
		cellType = pType;
		maskHeroID = pHeroID;

		// From here on the table asks this object for its cell count and cells.
		heroTable.setDelegate(this, 4, 1);
		tabView.chooseEvent += chooseTab;
		tabView.setChoosedTab(0, false);

		// Only Normal mode shows the tabs; the other modes show a title instead and so have no tab
		// control to switch away from the hero list.
		if (cellType == View_HeroListType.Normal)
		{
			title.SetActive(false);
			tabView.gameObject.SetActive(true);

			if (PlayerHeroSoulData.hasNew())
			{
				soulNewSign.SetActive(true);
			}
			else
			{
				soulNewSign.SetActive(false);
			}
		}
		else
		{
			title.SetActive(true);
			tabView.gameObject.SetActive(false);
		}

		// The decompose entry is visible only once the heroReincarnate function limit is released.
		decomposeButton.SetActive(GameLimit.isLimitReleased(FunctionLimit.heroReincarnate));
	}
	/// <summary>
	/// In Normal mode, any new flag on heroes or souls is cleared and both lists are re-sorted
	/// before closing. The top manager, if there is one, then refreshes its notification signs so
	/// badges match the cleared state.
	/// </summary>
	public override void closeView()
	{
		if (cellType == View_HeroListType.Normal)
		{
			if (PlayerHeroData.hasNew() || PlayerHeroSoulData.hasNew())
			{
				PlayerHeroData.clearNewState();
				PlayerHeroData.sort();
				PlayerHeroSoulData.clearNewState();
				PlayerHeroSoulData.sort();
				if (GameData.singleTon().currentTopMgr != null)
				{
					GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns();
				}
			}
		}

		base.closeView();
	}

	/// <summary>
	/// The waiting overlay stays up until the data event reaches refreshList, which hides it.
	/// </summary>
	private void refreshHeroData()
	{
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerHeroData);
	}
	private void refreshHeroSoulData()
	{
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerHeroSoulData);
	}
	/// <summary>
	/// Copies rather than aliases the cached data. Normal keeps every hero. Impart drops the masked
	/// hero and keeps only heroes above level 1 with nonzero totalExp and state 0, so a level 1
	/// hero never appears. Change drops the masked hero and needs state 0. Join needs only state 0.
	/// Tab 1 copies every soul unfiltered.
	/// </summary>
	private void refreshList()
	{
		PopViewManager.showWaiting(false);

		if (currentTab == 0)
		{
			heros = new List<PlayerHero>();

			if (cellType == View_HeroListType.Normal)
			{
				foreach (PlayerHero playerHero in GameData.singleTon().playerHeroData.playerHeroes)
				{
					heros.Add(playerHero);
				}
			}
			else if (cellType == View_HeroListType.Impart)
			{
				foreach (PlayerHero playerHero in GameData.singleTon().playerHeroData.playerHeroes)
				{
					if (playerHero.heroID != maskHeroID &&
						playerHero.heroLevel > 1 &&
						playerHero.totalExp != 0 &&
						playerHero.state == 0)
					{
						heros.Add(playerHero);
					}
				}
			}
			else if (cellType == View_HeroListType.Change)
			{
				foreach (PlayerHero playerHero in GameData.singleTon().playerHeroData.playerHeroes)
				{
					if (playerHero.heroID != maskHeroID && playerHero.state == 0)
					{
						heros.Add(playerHero);
					}
				}
			}
			else if (cellType == View_HeroListType.Join)
			{
				foreach (PlayerHero playerHero in GameData.singleTon().playerHeroData.playerHeroes)
				{
					if (playerHero.state == 0)
					{
						heros.Add(playerHero);
					}
				}
			}
		}
		else
		{
			heroSouls = new List<PlayerHeroSoul>();
			foreach (PlayerHeroSoul heroSoul in GameData.singleTon().playerHeroSoulData.playerHeroSouls)
			{
				heroSouls.Add(heroSoul);
			}
		}

		heroTable.reloadData();
	}
	/// <summary>
	/// Shows the first pNullNum of the four placeholders. For example, 3 turns on entries 0 to 2
	/// and hides entry 3; values of 4 or more show all four, and zero or less shows none.
	/// </summary>
	private void setNull(int pNullNum)
	{
		for (int i = 0; i < 4; i ++)
		{
			nullCells[i].SetActive(false);
			if (pNullNum > 0 && i < pNullNum)
			{
				nullCells[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Swipes are ignored while turning is disabled or when they start in the top or bottom 15% of
	/// the screen. For example, with a height of 1000 a swipe starting at y = 900 is dropped. Left
	/// goes to the next page, right to the previous one, and other directions do nothing.
	/// </summary>
	private void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if (!turningEnable)
		{
			return;
		}
		if (startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f)
		{
			return;
		}

		if (direction == FingerGestures.SwipeDirection.Left)
		{
			heroTable.nextPage();
		}
		else if (direction == FingerGestures.SwipeDirection.Right)
		{
			heroTable.lastPage();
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
	/// Resets the table before the request, so old cells don't stay visible while the new tab's
	/// data loads.
	/// </summary>
	private void chooseTab(int pTab)
	{
		currentTab = pTab;
		heroTable.reset();

		if (currentTab == 0)
		{
			refreshHeroData();
		}
		else
		{
			refreshHeroSoulData();
		}
	}
	/// <summary>
	/// int.Parse throws on a string that is not a number.
	/// </summary>
	private void chooseHeroByStr(string pIndexStr)
	{
		chooseHero(int.Parse(pIndexStr));
	}
	/// <summary>
	/// On the hero tab in Normal mode, this opens the impart view and pauses paging until it
	/// closes. In other modes it raises chooseEvent with the hero ID, not the index, and closes
	/// this list. On the soul tab it requests breach data when the player already owns that hero,
	/// and compose data otherwise; breachFinish or composeFinish then hides the waiting overlay.
	/// </summary>
	private void chooseHero(int pIndex)
	{
		currentIndex = pIndex;

		if (currentTab == 0)
		{
			if (cellType == View_HeroListType.Normal)
			{
				disableTurn();
				BaseView heroImpart = PopViewManager.openView_HeroImpart(heros[pIndex].heroID);
				heroImpart.closeEvent += enableTurn;
			}
			else
			{
				if (chooseEvent != null)
				{
					chooseEvent(heros[pIndex].heroID);
				}
				closeView();
			}
		}
		else if (currentTab == 1)
		{
			PopViewManager.showWaiting(true);
			if (PlayerHeroData.hasHeroOfID(GameData.singleTon().playerHeroData, heroSouls[currentIndex].heroID))
			{
				PopViewManager.showWaiting(true);
				HeroDataRequester.requestHeroBreachData(heroSouls[currentIndex].heroID);
			}
			else
			{
				PopViewManager.showWaiting(true);
				HeroDataRequester.requestHeroComposeData(heroSouls[currentIndex].heroID);
			}
		}
	}
	/// <summary>
	/// checkEvent fires in every mode with the hero ID. Normal mode opens the show view with the
	/// list index rather than the ID. When the guide is running, the guide is pointed at that view
	/// and pointed back on close. Other modes open the detail view with the base attribute, or with
	/// the arranged final attribute for a state 1 hero. That view is placed 100 units further along
	/// negative z than this one.
	/// </summary>
	private void checkHero(int pIndex)
	{
		currentIndex = pIndex;

		if (checkEvent != null)
		{
			checkEvent(heros[pIndex].heroID);
		}

		if (cellType == View_HeroListType.Normal)
		{
			disableTurn();
			View_HeroShow view_HeroShow = PopViewManager.openView_HeroShow(currentIndex, View_HeroShowType.All);
			view_HeroShow.closeEvent += enableTurn;
			if (GuideMananger.Instance.Enabled)
			{
				GuideMananger.Instance.ActionTarget = view_HeroShow.gameObject;
				view_HeroShow.closeEvent += hideHeroShow;
			}
		}
		else
		{
			PlayerHero playerHero = heros[currentIndex];
			HeroAttribute attribute = playerHero.baseAttribute;
			if (playerHero.state == 1)
			{
				attribute = ArrangeData.getArrangeHeroByHeroID(playerHero.heroID).finalAttribute;
			}

			disableTurn();
			View_HeroDetail view_HeroDetail = PopViewManager.openView_HeroDetail(playerHero.heroID, playerHero.heroLevel, attribute, string.Empty, string.Empty, false);
			view_HeroDetail.transform.localPosition = new Vector3(0.0f, 0.0f, base.transform.localPosition.z - 100.0f);
			view_HeroDetail.closeEvent += enableTurn;
		}
	}
	private void breachFinish()
	{
		PopViewManager.showWaiting(false);
	}
	/// <summary>
	/// Builds a one-entry reward message for the composed hero's item, looked up by prototype ID
	/// and the hero item type, then lights the hero tab's new sign.
	/// </summary>
	private void composeFinish()
	{
		PopViewManager.showWaiting(false);

		HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, GameData.singleTon().heroComposeData.heroID);

		ObtainItem obtainItem;
		obtainItem = new ObtainItem();
		obtainItem.itemID = ItemPrototype.getItemDataByPrototypeIDAndType(heroData.heroID, (int)ItemType.hero).itemID;
		obtainItem.count = 1;
		
		ObtainItemMessage obtainItemMessage = new ObtainItemMessage();
		obtainItemMessage.obtainItems = new List<ObtainItem>();
		obtainItemMessage.obtainItems.Add(obtainItem);
		PopViewManager.showTipMultiItemView(obtainItemMessage);
		heroNewSign.SetActive(true);
	}
	private void checkHeroAtStr(string sIndex)
	{
		int index = int.Parse(sIndex);
		checkHero(index);
	}
	/// <summary>
	/// Hands the guide target back to this list once the show view it pointed at has closed.
	/// </summary>
	private void hideHeroShow()
	{
		GuideMananger.Instance.ActionTarget = this.gameObject;
	}
	private void recruit()
	{
		PopViewManager.openView_HeroRecruit();
	}
	private void decompose()
	{
		disableTurn();
		BaseView decomposeView = PopViewManager.openView_HeroMultipleChoose();
		decomposeView.closeEvent += enableTurn;
	}

	/// <summary>
	/// Must agree with configCellAtIndex, which indexes the same list for the same tab.
	/// </summary>
	public int numberOfCellInTableView(PageTableView pPageTable)
	{
		if (currentTab == 0)
		{
			return heros.Count;
		}
		else
		{
			return heroSouls.Count;
		}
	}

	/// <summary>
	/// Instantiates a fresh prefab for every call. Hero cells subscribe both choose and check. In
	/// Change mode the better badge shows only when the candidate's quality is strictly above the
	/// masked hero's, so equal quality shows nothing. Soul cells subscribe only choose.
	/// </summary>
	public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
	{
		if (currentTab == 0)
		{
			View_HeroCell newCell = 
				((GameObject)UnityEngine.Object.Instantiate(Resources.Load("View_UI/View_Heroes/View_HeroList/View_HeroCell"))).GetComponent<View_HeroCell>();
			newCell.configView_HeroCell(heros[pIndex].heroID, cellType);
			newCell.chooseEvent += chooseHero;
			newCell.checkEvent += checkHero;

			if (cellType == View_HeroListType.Change)
			{
				HeroData maskHero = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, maskHeroID);
				HeroData nextHero = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, heros[pIndex].heroID);
				newCell.enableStateBetter(nextHero.quality > maskHero.quality);
			}
			else if (cellType == View_HeroListType.Normal)
			{
				newCell.enableStateNew(heros[pIndex].isNew);
			}

			return newCell;
		}
		else
		{
			View_HeroSoulCell newCell =
				((GameObject)UnityEngine.Object.Instantiate(Resources.Load("View_UI/View_Heroes/View_HeroList/View_HeroSoulCell"))).GetComponent<View_HeroSoulCell>();
			newCell.configView_HeroSoulCell(heroSouls[pIndex].heroID);
			newCell.chooseEvent += chooseHero;
			if (cellType == View_HeroListType.Normal)
			{
				newCell.enableStateNew(heroSouls[pIndex].isNew);
			}

			return newCell;
		}
	}
	/// <summary>
	/// Shows the current page over the total, or "0/0" when the table has no pages.
	/// </summary>
	public void finishLoad(PageTableView pPageTable, int pNullCount)
	{
		if (heroTable.totalPage > 0)
		{
			labelPage.text = heroTable.currentPageIndex + "/" + heroTable.totalPage;
		}
		else
		{
			labelPage.text = "0/0";
		}
	}
}
