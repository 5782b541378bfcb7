/*
 * Shows a gold-tree activity: the player's gold, chances left, the cost of a shake and the days
 * remaining. Start sends a check request and shakeTree sends an execute request. Both replies fill
 * the labels through checkFinish, and the execute reply also pops up the reward gold.
 */
using UnityEngine;

public class GoldTreeScene : MonoBehaviour
{
	public UILabel labelOwnGold;
	public UILabel labelChance;
	public UILabel labelCost;
	public UILabel labelDayLeft;
	// Use this for initialization
	void OnEnable ()
	{
		Debug.LogWarning ("---------------->");
		GameData.singleTon ().registerEvent (CommandName.ActivityGoldTreeCheckData, checkFinish);
		GameData.singleTon ().registerEvent (CommandName.ActivityGoldTreeExecuteData, executeFinish);
		// Shows the full gold from playerData until checkFinish replaces it with the short form of
		// the check data's gold.
		refreshPlayerFortune ();
	}
	
	void OnDisable ()
	{
		GameData.singleTon ().unregisterEvent (CommandName.ActivityGoldTreeCheckData, checkFinish);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityGoldTreeExecuteData, executeFinish);
	}

	void Start ()
	{
		PopViewManager.showWaiting (true);
		ActivityGoldTreeCheckDataHandler.requestActivityGoldTreeCheckData ();
	}
	
	private void refreshPlayerFortune()
	{
		labelOwnGold.text = GameData.singleTon ().playerData.gold.ToString ();
	}
	
	private void shakeTree()
	{
		PopViewManager.showWaiting (true);
		ActivityGoldTreeExecuteDataHandler.requestActivityGoldTreeExecuteData ();
	}
	
	private void checkFinish()
	{
		PopViewManager.showWaiting (false);
		ActivityGoldTreeCheckData tActivityGoldTreeCheckData = GameData.singleTon ().activityGoldTreeCheckData;
		labelOwnGold.text = NounMapper.getShortNumber (tActivityGoldTreeCheckData.currentGold);
		// Chances left are totalCount minus currentCount, so 10 and 3 give "7/10" in yellow; none
		// left turns it red.
		labelChance.text = (tActivityGoldTreeCheckData.totalCount - tActivityGoldTreeCheckData.currentCount).ToString () + 
				"/" +
					tActivityGoldTreeCheckData.totalCount.ToString ();
		labelChance.color = tActivityGoldTreeCheckData.totalCount - tActivityGoldTreeCheckData.currentCount > 0 ? Color.yellow : Color.red;
		labelCost.text = tActivityGoldTreeCheckData.cost.ToString ();
		labelDayLeft.text = tActivityGoldTreeCheckData.dayLeft.ToString () + Localization.instance.Get("Time_Day");
	}
	
	private void executeFinish()
	{
		PopViewManager.showWaiting (false);
		// The labels are read from the check data, not from the execute data.
		checkFinish ();
		PopViewManager.showTipGetFortune (FortuneType.gold, GameData.singleTon ().activityGoldTreeExecuteData.rewardGold);
	}
}
