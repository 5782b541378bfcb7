/*
 * Shows the player's equipment as a paged table in one of two modes. In Normal mode, tabs filter
 * the list by equipment type. Choosing an item opens enhancement, and checking it opens a detail
 * popup with sell and enhance actions. In Choose mode, the list picks an item for another screen,
 * raises chooseEvent with its equipmentIndex and closes. Data arrives by request:
 * refreshEquipmentData asks for playerEquipmentData, the registered refreshList rebuilds the
 * filtered equipments list and reloads the table, and the table then calls configCellAtIndex for
 * each cell. Popups switch swipe paging off while open, and their close events switch it back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_EquipmentList : BaseView, PageTableViewDelegate
{
	public GameObject improveGuide;
	public PageTableView equipmentTable;
	public TabView tabView;
	public GameObject title;

	public UILabel labelMoney;
	public UILabel labelPage;
	public GameObject[] nullCells;
	public GameObject clearTrashButton;

	/// <summary>
	/// Filtered snapshot that the table reads. Every index passed in from cells, and currentIndex
	/// too, is a position in this list. refreshList replaces the list, so an index kept across a
	/// refresh points into the new list.
	/// </summary>
	private List<PlayerEquipment> equipments;
	public event EventWithLong chooseEvent;
	public event EventWithLong checkEvent;
	private View_EquipmentListType cellType = View_EquipmentListType.Normal;
	/// <summary>
	/// equipmentIndex of the item that Choose mode compares against; 0 means none, and
	/// configCellAtIndex uses that to skip the comparison.
	/// </summary>
	private long maskEquipmentIndex = 0;
	/// <summary>
	/// -1 means no type filter; any other value lists only items whose prototype equipmentType
	/// equals it.
	/// </summary>
	private int equipmentType = -1;

	private int currentTab = 0;
	/// <summary>
	/// Position in equipments of the last chosen or checked cell, read later by the sell and
	/// enhance callbacks.
	/// </summary>
	private int currentIndex = 0;
	/// <summary>
	/// Cleared while a popup is open so swipes behind it do not turn the table page.
	/// </summary>
	private bool turningEnable = true;
	private int trashQuality = 0;
	/// <summary>
	/// Player level at which the trash clearing button appears, e.g. level 7 shows it and level 6
	/// hides it.
	/// </summary>
	private int clearTrashLevelLimit = 7;

	/// <summary>
	/// Handlers are attached here and removed in OnDisable, so money and list updates only reach
	/// this view while it is enabled.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnSwipe += swipeToTurnPage;
		GameData.singleTon().registerEvent(CommandName.playerData, refreshMoney);
		GameData.singleTon().registerEvent(CommandName.playerEquipmentData, refreshList);
	}

	void OnDisable()
	{
		FingerGestures.OnSwipe -= swipeToTurnPage;
		GameData.singleTon().unregisterEvent(CommandName.playerData, refreshMoney);
		GameData.singleTon().unregisterEvent(CommandName.playerEquipmentData, refreshList);
	}

	public void initView_EquipmentList(int pEquipmentType = -1, View_EquipmentListType pType = View_EquipmentListType.Normal, long pEquipmentIndex = 0)
	{
		transform.localPosition = new Vector3(0, 0, -500);
		initView();

		cellType = pType;
		equipmentType = pEquipmentType;
		maskEquipmentIndex = pEquipmentIndex;

		equipmentTable.setDelegate(this, 4, 1);

		if(cellType == View_EquipmentListType.Normal)
		{
			title.SetActive(false);
			tabView.gameObject.SetActive(true);
			tabView.chooseEvent += chooseTab;
			tabView.setChoosedTab(0);

			// 检查是否从【快捷提升】进入装备列表
			if(GameData.singleTon().isFromQuickLink == true)
			{
				// The flag is consumed here, so the guide appears once per quick-link entry and
				// not on later openings.
				GameData.singleTon().isFromQuickLink = false;
				// 引导【自动选择】
				showImproveGuide();
			}
		}
		else
		{
			title.SetActive(true);
			tabView.gameObject.SetActive(false);
			// Choose mode has no tabs, so the data request is issued directly here instead of
			// through chooseTab.
			refreshEquipmentData();
		}

		// 等级限制，清除垃圾按钮
		if(GameData.singleTon().playerData.playerLevel >= clearTrashLevelLimit)
		{
			clearTrashButton.SetActive(true);
		}
		else
		{
			clearTrashButton.SetActive(false);
		}

		refreshMoney();
	}

	public override void closeView()
	{
		// Only the Normal list clears new markers and re-sorts, and only when at least one item is
		// flagged new.
		if(cellType == View_EquipmentListType.Normal && PlayerEquipmentData.hasNew() == true)
		{
			// 清除new状态
			PlayerEquipmentData.clearNewState();
			// 重新排序
			PlayerEquipmentData.sort();
			// 刷新主界面按钮提示 -- 不能用GevenData.eventCenter, 因为closeView后执行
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

	// Command控制事件
	private void refreshMoney()
	{
		labelMoney.text = NounMapper.getShortNumber(GameData.singleTon().playerData.money);
	}

	private void refreshEquipmentData()
	{
		// Shows the waiting indicator; refreshList, registered on the same command, hides it
		// again.
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerEquipmentData);
	}

	private void refreshList()
	{
		PopViewManager.showWaiting(false);
		// 将本地playerEquipments存起来，避免列表加载不完整
		equipments = new List<PlayerEquipment>();

		// Normal mode keeps items matching the type filter. Choose mode with a type filter also
		// drops the item whose equipmentIndex equals maskEquipmentIndex.
		if(cellType == View_EquipmentListType.Normal)
		{
			foreach(PlayerEquipment playerEquipment in GameData.singleTon().playerEquipmentData.playerEquipments)
			{
				if(equipmentType == -1)
				{
					equipments.Add(playerEquipment);
				}
				else
				{
					EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, playerEquipment.equipmentID);
					if(equipmentData.equipmentType == equipmentType)
					{
						equipments.Add(playerEquipment);
					}
				}
			}
		}
		else if(cellType == View_EquipmentListType.Choose)
		{
			foreach(PlayerEquipment playerEquipment in GameData.singleTon().playerEquipmentData.playerEquipments)
			{
				if(equipmentType == -1)
				{
					equipments.Add(playerEquipment);
				}
				else if(EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, playerEquipment.equipmentID).equipmentType == equipmentType
				        && playerEquipment.equipmentIndex != maskEquipmentIndex)
				{
					equipments.Add(playerEquipment);
				}
			}
		}

		equipmentTable.reloadData();
	}

	/**
	* UI控制事件
	* */
	private void setNull(int pNullNum)
	{
		for(int i = 0; i < 4; i++)
		{
			nullCells[i].SetActive(false);

			if(pNullNum > 0 && i < pNullNum)
			{
				nullCells[i].SetActive(true);
			}
		}
	}

	private void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if(turningEnable == false)
		{
			return;
		}

		// Ignores swipes that start in the top or bottom 15 percent of the screen; with a height
		// of 1000, only starts with y from 150 to 850 turn the page. A left swipe goes forward and
		// a right swipe goes back.
		if(startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f)
		{
			return;
		}

		if(direction == FingerGestures.SwipeDirection.Left)
		{
			equipmentTable.nextPage();
		}
		else if(direction == FingerGestures.SwipeDirection.Right)
		{
			equipmentTable.lastPage();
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

	private void chooseTab(int pTab)
	{
		currentTab = pTab;
		equipmentTable.reset();
		// Tab 0 maps to -1 (all types) and tab n to type n-1, e.g. tab 3 lists type 2. The table
		// is reset before the new data request is sent.
		equipmentType = pTab - 1;
		refreshEquipmentData();
	}

	//  一键选择好的装备
	private void equipFirst()
	{
		// Picks position 0 of the current list, so equipments must already hold at least one item.
		chooseEquipment(0);
	}

	private void chooseEquipmentByStr(string pIndexStr)
	{
		// int.Parse throws on non-numeric text; the guide is hidden only after the choice has been
		// handled.
		chooseEquipment(int.Parse(pIndexStr));
		hideImproveGuide();
	}

	private void chooseEquipment(int pIndex)
	{
		currentIndex = pIndex;

		// Normal mode goes straight to enhancement for currentIndex. Choose mode reports the
		// item's equipmentIndex to subscribers and then closes the list.
		if(cellType == View_EquipmentListType.Normal)
		{
			// 列表进入
			improveEquipment();
		}
		else if(cellType == View_EquipmentListType.Choose)
		{
			// 英雄界面进入
			if(chooseEvent != null)
			{
				chooseEvent(equipments[pIndex].equipmentIndex);
			}
			closeView();
		}
	}

	// 详情
	private void checkEquipment(int pIndex)
	{
		currentIndex = pIndex;

		if(checkEvent != null)
		{
			checkEvent(equipments[pIndex].equipmentIndex);
		}

		if(cellType == View_EquipmentListType.Normal)
		{
			// Paging stays off while the detail popup is open, and its closeEvent turns it back
			// on. The popup sits 100 units lower on z than this view, e.g. -600 for the list at
			// -500. In Normal mode it gets sell and enhance handlers, and the flag passed is
			// whether the item's heroID is -1.
			disableTurn();
			// 详情界面
			PlayerEquipment playerEquipment = equipments[currentIndex];
			View_EquipmentDetail viewEquipmentDetail = PopViewManager.openView_EquipmentDetail(playerEquipment.equipmentID, 
			                                                                                   playerEquipment.equipmentLevel, playerEquipment.refineLevel, playerEquipment.consumeMoney,
			                                                                                   Localization.instance.Get("EquipmentList_Sell"), 
			                                                                                   Localization.instance.Get("EquipmentList_Improve"), playerEquipment.heroID == -1, true);
			viewEquipmentDetail.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
			viewEquipmentDetail.leftFunctionEvent += sellEquipment;
			viewEquipmentDetail.rightFunctionEvent += improveEquipment;
			viewEquipmentDetail.closeEvent += enableTurn;
		}
		else if(cellType == View_EquipmentListType.Choose)
		{
			// Choose mode opens the same popup with empty button texts, both flags false and no
			// left or right handlers.
			disableTurn();
			// 详情界面
			PlayerEquipment playerEquipment = equipments[currentIndex];
			View_EquipmentDetail viewEquipmentDetail = PopViewManager.openView_EquipmentDetail(playerEquipment.equipmentID, 
			                                                                                   playerEquipment.equipmentLevel, playerEquipment.refineLevel, playerEquipment.consumeMoney,
			                                                                                   string.Empty, string.Empty, false, false);
			viewEquipmentDetail.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
			viewEquipmentDetail.closeEvent += enableTurn;
		}
	}

	private void sellEquipment()
	{
		// The item is looked up again in the global equipment data by its equipmentIndex instead
		// of being read from the snapshot.
		PlayerEquipment playerEquipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData, equipments[currentIndex].equipmentIndex);
		disableTurn();

		TipSellEquipmentView tipSellEquipmentView = PopViewManager.showTipSellEquipment(playerEquipment.equipmentID);
		tipSellEquipmentView.sureEvent += sureSellEquipment;
		tipSellEquipmentView.closeEvent += enableTurn;
	}

	// 确认卖出装备
	private void sureSellEquipment()
	{
		PopViewManager.showWaiting(true);

		// Sends a sale request for the snapshot item at currentIndex.
		EquipmentDataRequester.requestEquipmentSellData(equipments[currentIndex].equipmentIndex);
	}

	// 强化
	private void improveEquipment()
	{
		// While enhancement is locked, an error is shown and paging is left as it was. Otherwise
		// paging is turned off until the enhance view closes.
		if(GameLimit.isLimitReleased(FunctionLimit.equipmentEnhance) == false)
		{
			PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.equipmentEnhance));
			return;
		}

		disableTurn();
		BaseView _view = PopViewManager.openView_EquipmentImprove(equipments[currentIndex].equipmentIndex);
		_view.closeEvent += enableTurn;
	}


	//一键清除垃圾
	private void clearTrash(string pQualityStr)
	{
		// The quality number picks both the prompt text and the later filter; e.g. "2" uses key
		// EquipmentList_ClearTrash2 and then sells quality 2 items.
		trashQuality = int.Parse(pQualityStr);

		disableTurn();
		TipChooseView tipChooseView = PopViewManager.showTipChoose(Localization.instance.Get("EquipmentList_ClearTrash" + trashQuality.ToString()), string.Empty, string.Empty);
		tipChooseView.sureEvent += sureClearTrash;
		tipChooseView.closeEvent += enableTurn;
	}

	private void sureClearTrash()
	{
		List<long> sellEquipmentIndexs = new List<long>();
		
		// Only items in the current filtered list qualify: matching quality, level at most 1 and
		// heroID -1. All matches go in one sale request; with none, an error is shown and nothing
		// is sent.
		foreach(PlayerEquipment playerEquipment in equipments)
		{
			if(EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, playerEquipment.equipmentID).quality == trashQuality 
			   && playerEquipment.equipmentLevel <= 1 && playerEquipment.heroID == -1)
			{
				sellEquipmentIndexs.Add(playerEquipment.equipmentIndex);
			}
		}

		if(sellEquipmentIndexs.Count > 0)
		{
			PopViewManager.showWaiting(true);
			EquipmentDataRequester.requestEquipmentSellData(sellEquipmentIndexs);
		}
		else
		{
			PopViewManager.showError(true, Localization.instance.Get("EquipmentList_NoTrash"));
		}
	}

	public int numberOfCellInTableView (PageTableView pPageTable)
	{
		return equipments.Count;
	}
	
	public PageTableViewCell configCellAtIndex (PageTableView pPageTable, int pIndex)
	{
		// Each call instantiates a fresh cell prefab and subscribes this view to its choose and
		// check events.
		View_EquipmentCell view = ((GameObject)Instantiate(Resources.Load("View_UI/View_Equipments/View_EquipmentList/View_EquipmentCell"))).GetComponent<View_EquipmentCell>();
		view.configView_EquipmentCell(equipments[pIndex].equipmentIndex, cellType);
		view.chooseEvent += chooseEquipment;
		view.checkEvent += checkEquipment;

		// When a compared item is set, the cell shows that item's final value and the candidate's
		// difference from it; e.g. 120 and 150 give setValueDifference(120, 30). The better mark
		// shows only for a strictly higher quality.
		if(cellType == View_EquipmentListType.Choose && maskEquipmentIndex != 0)
		{
			PlayerEquipment playerMaskEquipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData, maskEquipmentIndex);
			EquipmentData maskEquipment = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, playerMaskEquipment.equipmentID);
			PlayerEquipment playerMaterial = equipments[pIndex];
			EquipmentData material = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, playerMaterial.equipmentID);
			int maskValue = PlayerEquipmentData.getEquipmentFinalValue(playerMaskEquipment, maskEquipment);
			int materialValue = PlayerEquipmentData.getEquipmentFinalValue(playerMaterial, material);

			view.setValueDifference(maskValue, materialValue - maskValue);
			view.enableStateBetter(material.quality > maskEquipment.quality);
		}
		else if(cellType == View_EquipmentListType.Normal)
		{
			view.enableStateNew(equipments[pIndex].isNew);
		}

		return view;
	}
	
	public void finishLoad (PageTableView pPageTable, int pNullCount)
	{
		// Shows current page over total pages, or 0/0 when the table has no pages.
		if(equipmentTable.totalPage > 0)
		{
			labelPage.text = equipmentTable.currentPageIndex + "/" + equipmentTable.totalPage;
		}
		else
		{
			labelPage.text = "0/0";
		}
	}
}
