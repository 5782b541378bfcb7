/*
 * Runs a demand activity where a row of reward slots rolls and some stop as hits, with a
 * multiplier on the contribution gained. A check request at Start fills the remaining-times labels
 * and, if a round is already open, shows it; changeResult rerolls, executeDemand claims the
 * reward, and each reply arrives through GameData events. lastBingoIndex carries across rerolls so
 * slots already stopped as hits stay still while the rest roll again. Gold and contribution labels
 * refresh on their own player-data events.
 */
using UnityEngine;
using System.Collections;

public class DemandScene : MonoBehaviour
{
	public UILabel labelDemandTimes;
	public UILabel labelDemandTimes2;
	public UILabel labelNextVipTimes;
	public UILabel labelFreeTimes;
	public UILabel labelCost;
	public UILabel labelReward;
	public UILabel labelMultiple;
	public GameObject[] multiSign;
	public View_BanditCell[] rewards;
	public UILabel labelGold;
	public UILabel labelContribution;
	public GameObject checkPart;
	public GameObject detailPart;
	public GameObject demandMask;
	//-------------------------
	private int lastBingoIndex = -1;
	// Use this for initialization
	void OnEnable ()
	{
		GameData.singleTon ().registerEvent (CommandName.ActivityDemandCheckData, checkFinish);
		GameData.singleTon ().registerEvent (CommandName.ActivityDemandResultData, resultFinish);
		GameData.singleTon ().registerEvent (CommandName.ActivityDemandExecuteData, executeFinish);
		GameData.singleTon ().registerEvent (CommandName.playerData, refreshGold);
		GameData.singleTon ().registerEvent (CommandName.playerContributionData, refreshContribution);

		refreshGold ();
		// Stops any slots left rolling from earlier result data; stopAll returns at once when
		// there is none.
		stopAll ();
		PlayerDataRequester.requestPlayerDataByCommand (CommandName.playerContributionData);
	}
	
	void OnDisable ()
	{
		GameData.singleTon ().unregisterEvent (CommandName.ActivityDemandCheckData, checkFinish);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityDemandResultData, resultFinish);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityDemandExecuteData, executeFinish);
		GameData.singleTon ().unregisterEvent (CommandName.playerData, refreshGold);
		GameData.singleTon ().unregisterEvent (CommandName.playerContributionData, refreshContribution);
	}

	void Start ()
	{
		checkDemand ();
		refreshGold ();
		PlayerDataRequester.requestPlayerDataByCommand (CommandName.playerContributionData);
	}
	
	private void refreshGold()
	{
		labelGold.text = NounMapper.getShortNumber (GameData.singleTon ().playerData.gold);
	}
	
	private void refreshContribution()
	{
		labelContribution.text = NounMapper.getShortNumber (GameData.singleTon ().playerContributionData.currentContribution);
	}
	
	private void refreshTimes()
	{
		// NGUI color markup: the count shows red when no times are left and green otherwise.
		string tNumberStr = "[FF0000]";
		if (GameData.singleTon ().activityDemandCheckData.timesLeft > 0) 
		{
			tNumberStr = "[00FF00]";
		}
		labelDemandTimes.text = string.Format(Localization.instance.Get ("Activity_DemandTimes"), tNumberStr + GameData.singleTon ().activityDemandCheckData.timesLeft);
		labelDemandTimes2.text = labelDemandTimes.text;
		labelNextVipTimes.text = string.Format(Localization.instance.Get ("Activity_DemandVipTimes"), "VIP" + GameData.singleTon ().activityDemandCheckData.nextVipLevel,GameData.singleTon ().activityDemandCheckData.nextTotalTimes);
	}
	
	private void checkDemand()
	{
		PopViewManager.showWaiting (true);
		ActivityDemandCheckDataHandler.requestActivityDemandCheckData ();
	}
	private void changeResult()
	{
		PopViewManager.showWaiting (true);
		ActivityDemandResultDataHandler.requestActivityDemandResultData ();
	}
	
	private void executeDemand()
	{
		PopViewManager.showWaiting (true);
		ActivityDemandExecuteDataHandler.requestActivityDemandExecuteData ();
	}
	
	private void checkFinish()
	{
		PopViewManager.showWaiting (false);
		refreshTimes ();
		// A next VIP level of 0 hides the hint about more times at a higher VIP level.
		if (GameData.singleTon ().activityDemandCheckData.nextVipLevel == 0) 
		{
			labelNextVipTimes.gameObject.SetActive(false);
		}
		// If a round is already open, the last result is shown again at once.
		if (GameData.singleTon ().activityDemandCheckData.isInProcess) 
		{
			showChangeResult();
		}
	}
	
	private void resultFinish()
	{
		PopViewManager.showWaiting (false);
		refreshTimes ();
		showChangeResult ();
	}
	
	private void showChangeResult()
	{
		checkPart.SetActive (false);
		detailPart.SetActive (true);
		ActivityDemandResultData tResultData =GameData.singleTon ().activityDemandResultData;
		labelFreeTimes.text = string.Format (Localization.instance.Get ("Activity_DemandFreeTimes"), tResultData.freeTimesLeft);
		labelCost.text = string.Format (Localization.instance.Get ("Activity_DemandCost"), tResultData.goldCost);
		labelMultiple.text = string.Format (Localization.instance.Get ("Activity_DemandMultiple"), tResultData.multiple);
		setMultiSign (GameData.singleTon ().activityDemandResultData.multiple);
		// Only slots after the last hit roll; with lastBingoIndex at -1 every slot rolls.
		for (int tCounter = 0; tCounter < rewards.Length; tCounter++) 
		{
			if(tCounter>lastBingoIndex)
			{
				rewards[tCounter].startRolling();
			}
		}
		labelFreeTimes.gameObject.SetActive (GameData.singleTon ().activityDemandResultData.freeTimesLeft > 0);
		labelCost.transform.parent.gameObject.SetActive (GameData.singleTon ().activityDemandResultData.freeTimesLeft <= 0);
		// While some slot can still roll, the mask is shown and delayStop settles the slots a
		// second later; once every slot is a hit nothing rolls and the reward text is set
		// directly.
		if (lastBingoIndex < rewards.Length - 1) 
		{
			demandMask.SetActive(true);
			StartCoroutine ("delayStop");
		}
		else
		{
			labelReward.text = string.Format (Localization.instance.Get ("Activity_DemandRewards"), 
			                                  tResultData.gainedContribution, tResultData.multiple, tResultData.gainedContribution * tResultData.multiple);
		}
	}
	
	private IEnumerator delayStop()
	{
		yield return new WaitForSeconds (1f);
		stopAll ();
	}
	
	private void stopAll()
	{
		if (GameData.singleTon ().activityDemandResultData == null) 
		{
			return;
		}
		demandMask.SetActive(false);
		ActivityDemandResultData tResultData =GameData.singleTon ().activityDemandResultData;
		// Slots past lastBingoIndex stop as hits below bingoNumber and as misses from it on. With
		// five slots, lastBingoIndex -1 and bingoNumber 2, slots 0 and 1 stop as hits, 2 to 4 as
		// misses, and lastBingoIndex becomes 1, so the next reroll rolls only 2 to 4.
		for (int tCounter = 0; tCounter < rewards.Length; tCounter++) 
		{
			if(tCounter>lastBingoIndex)
			{
				if(tCounter<tResultData.bingoNumber)
				{
					rewards[tCounter].stopRolling(true);
				}
				else
				{
					rewards[tCounter].stopRolling(false);
				}
			}
		}
		lastBingoIndex = GameData.singleTon ().activityDemandResultData.bingoNumber - 1;
		// The reward text shows contribution, multiple and their product, for example 100, 3 and
		// 300.
		labelReward.text = string.Format (Localization.instance.Get ("Activity_DemandRewards"),
		                                  tResultData.gainedContribution, tResultData.multiple, tResultData.gainedContribution * tResultData.multiple);
	}
	
	private void executeFinish()
	{
		PopViewManager.showWaiting (false);
		refreshTimes ();
		showReward ();
	}
	
	private void showReward()
	{
		checkPart.SetActive (true);
		detailPart.SetActive (false);
		// Claiming resets the board: all slots stop as misses, lastBingoIndex returns to -1 and
		// the multiplier sign to 1.
		for (int tCounter = 0; tCounter < rewards.Length; tCounter++) 
		{
			rewards[tCounter].stopRolling(false);
		}
		lastBingoIndex = -1;
		setMultiSign (1);
		PopViewManager.showTipGetFortune (FortuneType.contribution, GameData.singleTon ().activityDemandExecuteData.gainedContribution * GameData.singleTon ().activityDemandExecuteData.multiple);
		// Contribution is requested again so refreshContribution shows the new total.
		PlayerDataRequester.requestPlayerDataByCommand (CommandName.playerContributionData);
	}
	
	private void setMultiSign(int pNumber)
	{
		// Only sign pNumber-1 stays active, so multiple 3 shows multiSign[2]; 0 or a value past
		// the array shows none.
		for(int tCounter=0;tCounter<multiSign.Length;tCounter++)
		{
			multiSign[tCounter].SetActive(false);
			if(tCounter==pNumber-1)
			{
				multiSign[tCounter].SetActive(true);
			}
		}
	}
}
