/*
 * Shows the player's profile summary above a table of glories split across tabs. initView fills
 * the summary, sets the current tab to 0 and requests playerGloryData. The registered refreshList
 * then rebuilds the list for the current tab and reloads the table, which calls configCellAtIndex
 * for each cell. Tapping an active cell marks it chosen and opens a detail popup for that glory.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_GloryList : BaseView, OWTableViewDelegate
{
	public OWTableView gloryTable;
	public UIImageButton[] tabs;

	public UILabel labelName;
	public UILabel labelGold;
	public UILabel labelMoney;
	public UILabel labelOrder;
	public UILabel labelEnergy;
	public UILabel labelLevel;
	public UILabel labelVIPLevel;
	public UILabel labelArmyHeroes;
	public UILabel labelNameID;

	private List<PlayerGlory> playerGlories;
	/// <summary>
	/// Position of the highlighted cell in both playerGlories and the table cells; -1 means none.
	/// </summary>
	private int currentIndex = -1; 
	private int currentTab = -1; 

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.playerGloryData, refreshList);
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerGloryData, refreshList);
	}

	public override void initView()
	{
		base.initView();

		transform.localPosition = new Vector3(0f, 0f, -500f);

		initPlayerInformation();

		currentTab = 0;

		// 请求 playerGlories
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerGloryData);
	}

	private void initPlayerInformation()
	{
		PlayerData playerData = GameData.singleTon().playerData;

		labelName.text = playerData.playerName;
		labelNameID.text = "账号:" + GameData.singleTon()._inputusername;
		labelGold.text = NounMapper.getShortNumber(playerData.gold);
		labelMoney.text = NounMapper.getShortNumber(playerData.money);
		labelOrder.text = playerData.currentOrder + "/" + playerData.maxOrder;
		labelEnergy.text = playerData.currentEnergy + "/" + playerData.maxEnergy;
		labelLevel.text = playerData.playerLevel.ToString();
		labelVIPLevel.text = "VIP " + playerData.vipLevel;
		// Occupied seats over the number of entries in arrangeHeroes.
		labelArmyHeroes.text = ArrangeData.getTakenSeatCount() + "/" + GameData.singleTon().arrangeData.arrangeHeroes.Count;
	}

	private void refreshList()
	{
		// Reapplies the current tab so new glory data is filtered and shown the same way.
		chooseTab(currentTab.ToString());
	}

	private void chooseTab(string pTabStr)
	{

		// The previous tab's image is switched off before the new one is switched on; -1 means no
		// tab has been set yet.
		if(currentTab != -1)
		{
			tabs[currentTab].setImageName("tag_02_off", "tag_02_off");
		}
		currentTab = int.Parse(pTabStr);
		tabs[currentTab].setImageName("tag_02_on", "tag_02_on");

		playerGlories = new List<PlayerGlory>();
		foreach(PlayerGlory playerGlory in GameData.singleTon().playerGloryData.playerGlories)
		{
			GloryData glory = GloryPrototype.getGloryDataByID(playerGlory.gloryID);
			// The tab index is matched against persistType, e.g. tab 1 lists glories with
			// persistType 1.
			if(glory.persistType == currentTab)
			{
				playerGlories.Add(playerGlory);
			}

			Debugger.print("glory ID :: " + glory.gloryID + "show type :::: " + glory.showType + " name :: " + glory.name);
		}

		// The selection is cleared before the reload, so showGloryDetail does not unmark a cell by
		// an index from the old list.
		currentIndex = -1;
		gloryTable.setDelegate(this);
		gloryTable.reloadData();
	}

	private void showGloryDetail(int pIndex)
	{
		View_GloryCell _view = null;

		// The same index addresses both getCells() and playerGlories.
		if(currentIndex != -1)
		{
			_view = (View_GloryCell)(gloryTable.getCells()[currentIndex]);
			_view.setChoosed(false);
		}
		currentIndex = pIndex;

		_view = (View_GloryCell)(gloryTable.getCells()[currentIndex]);
		_view.setChoosed(true);

		// The detail popup is added under the UI root, not under this view.
		View_GloryDetail viewDetails = NGUITools.AddChild(PopViewManager.uiRoot, (GameObject)(Resources.Load("View_UI/View_Glory/View_GloryDetail/View_GloryDetail"))).GetComponent<View_GloryDetail>();
		viewDetails.initView_GloryDetail(playerGlories[pIndex].gloryID);
	}

	private void vip()
	{
		PopViewManager.openView_Vip();
	}

	public int numberOfCellInTableView (UITable table)
	{
		return playerGlories.Count;
	}
	
	public OWTableViewCell configCellAtIndex (UITable table, int index)
	{
		// Each cell is a new prefab instance parented to the table and wired to showGloryDetail.
		View_GloryCell view = NGUITools.AddChild(table.gameObject, (GameObject)(Resources.Load("View_UI/View_Glory/View_GloryList/View_GloryCell"))).GetComponent<View_GloryCell>();

		view.configView_GloryCell(playerGlories[index].gloryID);
		view.chooseEvent += showGloryDetail;

		return view;
	}
}
