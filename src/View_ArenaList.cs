/*
 * Arena screen that shows contribution, challenge count, energy and the player's rank, and lists
 * ranked players in a table. initView sets the arena flag and sends the contribution and list
 * requests. Replies come back through the handlers registered in OnEnable, and listDataBack builds
 * the row list and reloads the table. Row buttons request either a top player's details, which
 * then loads the check scene, or a battle against that player.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_ArenaList : BaseView, OWTableViewDelegate
{
	#region 成员

	public OWTableView arenaTable;
	public UILabel contributionLabel;
	public UILabel rankLabel;
	public UILabel timeLabel;
	public UILabel energyLabel;

	List<ArenaPlayer> arenaPlayers;

	#endregion

	#region 初始化

	void OnEnable(){
		GameData.singleTon().registerEvent(CommandName.playerData, fillEnergy);
		GameData.singleTon().registerEvent(CommandName.playerContributionData, fillContribution);
		GameData.singleTon().registerEvent(CommandName.arenaListData, listDataBack);
		GameData.singleTon().registerEvent(CommandName.checkPlayerData, topPlayerInforBack);
		GameData.singleTon().registerEvent(CommandName.battleStageDetailData, startGame);
	}

	void OnDisable(){
		GameData.singleTon().unregisterEvent(CommandName.playerData, fillEnergy);
		GameData.singleTon().unregisterEvent(CommandName.playerContributionData, fillContribution);
		GameData.singleTon().unregisterEvent(CommandName.arenaListData, listDataBack);
		GameData.singleTon().unregisterEvent(CommandName.checkPlayerData, topPlayerInforBack);
		GameData.singleTon().unregisterEvent(CommandName.battleStageDetailData, startGame);
	}

	/// <summary>
	/// The flag is set before base.initView and cleared in closeView, so it holds only while this
	/// screen is open.
	/// </summary>
	public override void initView (){
		GameData.singleTon().isInArena = true;
		base.initView ();
		initArenaListView();
	}

	public override void closeView (){
		GameData.singleTon().isInArena = false;
		base.closeView ();
	}

	public void initArenaListView(){
		transform.localPosition = new Vector3(0f, 0f, -500f);
		refreshContribution();
		timeLabel.text = GameData.singleTon().playerData.challengeTime.ToString();
		fillEnergy();

		// The contribution request also shows the waiting indicator. fillContribution and
		// listDataBack each hide it, so whichever reply arrives first removes it.
		PopViewManager.showWaiting(true);
		ArenaDataRequester.requestArenaListData();
	}

	void refreshContribution(){
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerContributionData);
	}

	void fillContribution(){
		PopViewManager.showWaiting(false);
		contributionLabel.text = NounMapper.getShortNumber(GameData.singleTon().playerContributionData.currentContribution);
	}

	void fillEnergy(){
		energyLabel.text = GameData.singleTon().playerData.currentEnergy + 
				"/" + GameData.singleTon().playerData.maxEnergy;
	}

	#endregion

	#region 事件处理

	void checkTopPlayer(int pIndex){
		PopViewManager.showWaiting(true);
		CommonDataRequester.requestCheckPlayerData(arenaPlayers[pIndex].playerID);
	}

	void topPlayerInforBack(){
		GameData.singleTon().currentSceneMgr.loadScene("CheckScene");
	}

	void fightPlayer(int pIndex){
		PopViewManager.showWaiting(true);
		BattleDataRequester.requestBattleArenaData(arenaPlayers[pIndex].playerID);
	}

	/// <summary>
	/// Only resets the battle mode flags; this handler opens no scene itself.
	/// </summary>
	void startGame(){
		GameData.singleTon().isReplay = false;
		GameData.singleTon().focusChapter = false;
		GameData.singleTon().isFightingThrough = false;
	}

	void listDataBack(){
		PopViewManager.showWaiting(false);

		// Top-list players come first, then challengers, so in configCellAtIndex an index below
		// the top-list count marks a top row.
		arenaPlayers = new List<ArenaPlayer>();
		arenaPlayers.AddRange(GameData.singleTon().arenaListData.top10List);
		arenaPlayers.AddRange(GameData.singleTon().arenaListData.challengeList);

		// The rank label is taken only from the local player's entry in the challenge list. If
		// there is no such entry, the label keeps its previous text.
		foreach(ArenaPlayer player in GameData.singleTon().arenaListData.challengeList){
			if(player.playerID == GameData.singleTon().playerData.playerID){
				rankLabel.text = player.rank.ToString();
				break;
			}
		}

		arenaTable.setDelegate(this);
		arenaTable.reloadData();
	}

	#endregion

	#region 委托

	public int numberOfCellInTableView (UITable table){
		return arenaPlayers.Count;
	}

	public OWTableViewCell configCellAtIndex (UITable table, int index){
		View_ArenaCell arenaCell = NGUITools.AddChild(
			table.gameObject, 
			(GameObject)Resources.Load("View_UI/View_Battles/View_Arena/View_ArenaCell")
		).GetComponent<View_ArenaCell>();
		arenaCell.checkEvent += checkTopPlayer;
		arenaCell.chooseEvent += fightPlayer;
		// The branch is chosen by index because the list was built with the top list first.
		if(index < GameData.singleTon().arenaListData.top10List.Count){
			ArenaPlayer player = arenaPlayers[index];
			arenaCell.configView_ArenaCell(player, true);
		}else{
			ArenaPlayer player = arenaPlayers[index];
			arenaCell.configView_ArenaCell(player, false);
			if(player.playerID == GameData.singleTon().playerData.playerID){
				// For the local player's row, the table scrolls toward it, shifted one row away
				// from the middle. Example: 20 entries and index 15; 15 >= 10, so tempIndex is 16
				// and the scroll is 16 / 20 = 0.8. The clamp keeps the result within 0 to 1.
				int tempIndex = index;
				if(tempIndex >= arenaPlayers.Count / 2){
					tempIndex ++;
				}else{
					tempIndex --;
				}
				float scrollValue = Mathf.Clamp((float)tempIndex / (float)arenaPlayers.Count, 0f, 1f);
				arenaTable.setScroll(scrollValue, true);
			}
		}
		return arenaCell;
	}

	#endregion
}
