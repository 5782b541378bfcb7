/*
 * Live boss damage ranking that refreshes itself while enabled. OnEnable registers for replies,
 * requests once and starts the autoRefresh loop. Each reply rewrites the player's own damage line
 * and reloads the table from the stored list. Shares are computed against the total HP in the
 * current boss fight data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class View_BossRTPlayerRank : BaseView, OWTableViewDelegate
{
	#region 成员

	public UILabel labelMyDamage;
	public OWTableView rankTable;

	List<PlayerRTDamage> playerRTDamages;

	#endregion

	#region 初始化

	void OnEnable(){
		GameData.singleTon().registerEvent(CommandName.bossRTPlayerRankData, refreshList);
		requestData();
		StartCoroutine("autoRefresh");
	}

	void OnDisable(){
		GameData.singleTon().unregisterEvent(CommandName.bossRTPlayerRankData, refreshList);
		StopCoroutine("autoRefresh");
	}

	public override void initView (){
		base.initView ();
		requestData();
	}

	public void stopRefresh(){
		StopCoroutine("autoRefresh");
	}

	/// <summary>
	/// Each pass waits five seconds, requests again and starts a new pass. This gives about one
	/// request every five seconds until the coroutine is stopped by name.
	/// </summary>
	IEnumerator autoRefresh(){
		yield return new WaitForSeconds(5f);
		requestData();
		StartCoroutine("autoRefresh");
	}

	void requestData(){
		BossDataRequester.requestBossRTPlayerRankData();
	}

	void refreshList(){
		BossRTPlayerRankData rankData = GameData.singleTon().bossRTPlayerRankData;
		labelMyDamage.text = string.Format(Localization.instance.Get("Boss_MyDamage"), 
				rankData.myDamage, 
				UsefulMath.countPercentFloat(rankData.myDamage, GameData.singleTon().bossFightDetailData.bossDetail.totalHP));
		
		// The list is replaced on every reply, and the delegate is set again before each reload.
		playerRTDamages = rankData.playerRTDamages;
		rankTable.setDelegate(this);
		rankTable.reloadData();
	}

	#endregion

	#region 委托

	public int numberOfCellInTableView (UITable table){
		return playerRTDamages.Count;
	}

	public OWTableViewCell configCellAtIndex (UITable table, int index){
		View_BossRTPlayerCell bossCell = NGUITools.AddChild(
			table.gameObject, 
			(GameObject)Resources.Load("View_UI/View_Battles/View_Boss/View_BossRTPlayerRank/View_BossRTPlayerCell")
		).GetComponent<View_BossRTPlayerCell>();
		bossCell.configView_BossRTPlayerCell(playerRTDamages[index].rank, 
				playerRTDamages[index].name, 
				playerRTDamages[index].damage, 
				UsefulMath.countPercentFloat(playerRTDamages[index].damage, GameData.singleTon().bossFightDetailData.bossDetail.totalHP));
		return bossCell;
	}

	#endregion
}
