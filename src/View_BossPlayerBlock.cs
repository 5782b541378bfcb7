/*
 * One page of a boss fight result: the local player's damage, share and rewards, a ranked list of
 * players, and the killing blow. configView_BossPlayerBlock stores which ranking to show.
 * configData fills the page from the cached ranking or requests it, and rankDataBack fills it when
 * the reply arrives. After filling, the ranking's name is sent through changeTitleEvent.
 */
using UnityEngine;

public class View_BossPlayerBlock : PageTableViewCell
{
	#region 成员

	public UILabel labelTotalDamage;
	public UILabel labelPercent;
	public UILabel labelTokenReward;
	public UILabel labelContributionReward;

	public UILabel labelKillerName;
	public UILabel labelKillerDamage;
	public UILabel labelKillerReward;

	public UITable rankTable;
	public GameObject killer;

	long rankID;

	BossPlayerRankData playerRankData;

	public event EventWithString changeTitleEvent;

	#endregion

	#region 初始化

	void OnEnable(){
		GameData.singleTon().registerEvent(CommandName.bossPlayerRankData, rankDataBack);
	}

	void OnDisable(){
		GameData.singleTon().unregisterEvent(CommandName.bossPlayerRankData, rankDataBack);
	}

	public void configView_BossPlayerBlock(long pRankID){
		rankID = pRankID;
	}

	public void configData(){
		if(GameData.singleTon().recentBossRankDic.ContainsKey(rankID)){
			playerRankData = GameData.singleTon().recentBossRankDic[rankID];
			fillInformation();
		}else{
			BossDataRequester.requestBossPlayerRankData(rankID);
		}
	}

	#endregion

	#region 事件监听

	void rankDataBack(){
		// Any ranking reply reaches every listening block, so each block fills only once its own
		// rankID is in the cache.
		if(GameData.singleTon().recentBossRankDic.ContainsKey(rankID)){
			playerRankData = GameData.singleTon().recentBossRankDic[rankID];
			fillInformation();
		}
	}

	void fillInformation(){
		if(playerRankData.myGrade.hasJoined){
			labelTotalDamage.text = playerRankData.myGrade.myDamage.ToString();
			// Shows two decimals; for example, a value of 12.3 becomes 12.30%.
			labelPercent.text = string.Format("{0:0.00}%", UsefulMath.countPercentFloat(
							playerRankData.myGrade.myDamage, playerRankData.totalHP));
			labelTokenReward.text = playerRankData.myGrade.tokenCount.ToString();
			labelContributionReward.text = playerRankData.myGrade.contribution.ToString();
		}else{
			// A player who did not join gets zeros instead of their grade figures.
			labelTotalDamage.text = "0";
			labelPercent.text = "0.00%";
			labelTokenReward.text = "0";
			labelContributionReward.text = "0";
		}

		foreach(BossPlayerRankItem rankItem in playerRankData.playerRanks){
			View_BossPlayerCell bossPlayerCell = NGUITools.AddChild(
				rankTable.gameObject, 
				(GameObject)Resources.Load("View_UI/View_Battles/View_Boss/View_BossPlayerRank/View_BossPlayerCell")
			).GetComponent<View_BossPlayerCell>();
			bossPlayerCell.configView_BossPlayerCell(
					rankItem.rank, 
					rankItem.playerName, 
					rankItem.damage, 
					UsefulMath.countPercentFloat(rankItem.damage, playerRankData.totalHP), 
					rankItem.tokenCount);
		}
		// Tells the NGUI table to lay out the newly added rows.
		rankTable.repositionNow = true;

		killer.SetActive(playerRankData.killer.hasKiller);
		// Killer labels are filled even when there is no killer; they are hidden only through the
		// killer object.
		labelKillerName.text = playerRankData.killer.playerName;
		labelKillerDamage.text = string.Format(Localization.instance.Get("Boss_PlayerDamage"), 
				playerRankData.killer.damage, 
				UsefulMath.countPercentFloat(playerRankData.killer.damage, playerRankData.totalHP));
		labelKillerReward.text = string.Format(Localization.instance.Get("Boss_GetReward"), playerRankData.killer.tokenCount);

		if(changeTitleEvent != null){
			changeTitleEvent(playerRankData.rankName);
		}
	}

	#endregion
}
