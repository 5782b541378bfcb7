/*
 * Runs a card-guessing activity: the player picks up to five skills, may turn on a double option,
 * then chooses one of three cards to win skill points. A check reply calls initMarry, which resets
 * the choice and rebuilds the three cards. The skill picker's sureEvent fills the skill slots and
 * totals, and a card's chooseEvent sends the execute request. The execute reply flips the chosen
 * card, then delayOpenOthers flips the rest and shows a result popup whose closing runs checkMarry
 * again, starting a fresh round. choosedIndexes, isDouble and choosedIndex carry the round's state
 * between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarryScene : MonoBehaviour
{
	//----------------------------
	public GameObject[] skills;
	public UISprite[] skillIcons;
	public UILabel[] skillLevels;
	public UILabel labelTotalSP;
	public UILabel labelTotalGold;
	public UILabel labelTimes;
	public GameObject doubleSign;
	//------------------
	public GameObject guessTip;
	public GameObject guessStart;
	public GameObject guessButtons;
	public GameObject slotMask;
	public GameObject cardMask;
	public UILabel labelGold;
	public UILabel labelSP;

	//--------------------------
	private View_BrideCard[] brides;
	private List<long> choosedIndexes;
	private int totalSP;
	private bool isDouble;
	private int choosedIndex;
	//--------------------------
	void OnEnable ()
	{
		GameData.singleTon ().registerEvent (CommandName.ActivityMarryCheckData, checkFinish);
		GameData.singleTon ().registerEvent (CommandName.ActivityMarryExecuteData, executeFinish);
		GameData.singleTon ().registerEvent (CommandName.playerData, refreshFortune);
	}
	
	void OnDisable ()
	{
		GameData.singleTon ().unregisterEvent (CommandName.ActivityMarryCheckData, checkFinish);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityMarryExecuteData, executeFinish);
		GameData.singleTon ().unregisterEvent (CommandName.playerData, refreshFortune);
	}

	void Start ()
	{
		checkMarry ();
		refreshFortune ();
	}
	
	private void refreshFortune()
	{
		labelSP.text = NounMapper.getShortNumber (GameData.singleTon ().playerData.skillSpoint);
		labelGold.text = NounMapper.getShortNumber (GameData.singleTon ().playerData.gold);
	}
	
	private void initMarry()
	{
		choosedIndexes = new List<long>();
		totalSP = 0;
		isDouble = false;
		choosedIndex = -1;
		for(int tCounter=0;tCounter<skills.Length;tCounter++)
		{
			skills[tCounter].SetActive(false);
		}
		doubleSign.SetActive (isDouble);
		labelTotalSP.text = string.Format (Localization.instance.Get ("Activity_MarryTotalSP"), totalSP);
		string tTimesStr = "[FF0000]";
		// Remaining times show red at zero and green otherwise, using NGUI color markup.
		if (GameData.singleTon ().activityMarryCheckData.times > 0) 
		{
			tTimesStr = "[00FF00]";
		}
		string tVipTimesStr = string.Format (Localization.instance.Get ("Activity_MarryTimes"), tTimesStr + GameData.singleTon ().activityMarryCheckData.times);
		string tNextVipStr = string.Format (Localization.instance.Get ("Activity_MarryVipTimes"),
		                                   GameData.singleTon ().activityMarryCheckData.nextVIP,
		                                   GameData.singleTon ().activityMarryCheckData.nextVipTimes);
		// A next VIP of 0 drops the next-VIP hint from the times label.
		if (GameData.singleTon ().activityMarryCheckData.nextVIP == 0) 
		{
			tNextVipStr = string.Empty;
		}
		labelTimes.text = tVipTimesStr + tNextVipStr;

		// Old cards are destroyed before new ones are made; on the first call brides is still null
		// and this is skipped.
		for(int tCounter =0;tCounter<3;tCounter++)
		{
			if(brides!=null)
			{
				Destroy (brides[tCounter].gameObject);
			}
		}
		brides = new View_BrideCard[3];
		for(int tCounter = 0;tCounter<3;tCounter++)
		{
			brides[tCounter] = NGUITools.AddChild (guessButtons, Resources.Load ("View_UI/View_Activities/View_Marry/View_BrideCard") as GameObject).GetComponent<View_BrideCard> ();
			brides[tCounter].initView_BrideCard(tCounter,tCounter == 2,tCounter==2?GameData.singleTon().activityMarryCheckData.allCost:0);
			// Cards sit at x -150, 0 and 150.
			brides[tCounter].transform.localPosition = new Vector3((-150+150*tCounter),0,0);
			brides[tCounter].chooseEvent+=executeMarry;
		}
		guessTip.SetActive (true);
		guessStart.SetActive (false);
		guessButtons.SetActive (false);
		// With no times left the slot mask stays up.
		slotMask.SetActive (GameData.singleTon ().activityMarryCheckData.times ==0);
		cardMask.SetActive (false);
	}

	private void openSkillChoose()
	{
		// Opens the skill picker with the current choice and a limit of 5.
		View_SkillMultipleChoose tView_SkillMultipleChoose = PopViewManager.openView_SkillMultipleChoose (choosedIndexes, 5);
		tView_SkillMultipleChoose.sureEvent += sureChoosed;
	}
	
	private void sureChoosed(List<long> pChoosedIndexes)
	{
		choosedIndexes = pChoosedIndexes;
		totalSP = 0;
		for (int tCounter=0; tCounter<skills.Length; tCounter++) 
		{
			skills[tCounter].SetActive(false);
			if(tCounter<choosedIndexes.Count)
			{
				skills[tCounter].SetActive(true);
				PlayerSkill tPlayerSkill = PlayerSkillData.getPlayerSkillData(choosedIndexes[tCounter]);
				SkillData tSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,tPlayerSkill.skillID);
				SkillGradeValue tSkillGradeValue = SkillPrototype.getSkillGradeValueByGrade(tSkillData,tPlayerSkill.skillLevel);
				skillIcons[tCounter].spriteName=tSkillData.iconName;
				skillLevels[tCounter].text = tPlayerSkill.skillLevel.ToString();
				// totalSP sums the recycle SP of each chosen skill at its level.
				totalSP += tSkillGradeValue.recycleSP;
			}
		}
		// The suffix shows the multiplier: X4 with double on and X2 otherwise; setDouble writes
		// the same text when toggled.
		if (isDouble) 
		{
			labelTotalSP.text = string.Format (Localization.instance.Get ("Activity_MarryTotalSP"),totalSP)+" X4";
		} 
		else 
		{
			labelTotalSP.text = string.Format (Localization.instance.Get ("Activity_MarryTotalSP"),totalSP)+" X2";
		}
		// The gold shown is doubleCost per chosen skill, so 3 skills at 50 give 150.
		labelTotalGold.text =( GameData.singleTon ().activityMarryCheckData.doubleCost * choosedIndexes.Count).ToString ();
		if (brides [2] != null) 
		{
			brides[2].setTrickNumber(choosedIndexes.Count);
		}
		// With skills chosen, the start prompt replaces the tip; the card buttons appear only
		// after startGuess.
		if (choosedIndexes.Count > 0) 
		{
			guessTip.SetActive (false);
			guessStart.SetActive (true);
			guessButtons.SetActive (false);
		} 
		else 
		{
			guessTip.SetActive (true);
			guessStart.SetActive (false);
			guessButtons.SetActive (false);
		}
	}
	
	private void setDouble()
	{
		isDouble = !isDouble;
		doubleSign.SetActive (isDouble);
		// The SP label is only rewritten when skills are chosen, since initMarry left it without a
		// suffix.
		if (choosedIndexes.Count > 0) 
		{
			if (isDouble) 
			{
				labelTotalSP.text = string.Format (Localization.instance.Get ("Activity_MarryTotalSP"),totalSP)+" X4";
			} 
			else 
			{
				labelTotalSP.text = string.Format (Localization.instance.Get ("Activity_MarryTotalSP"),totalSP)+" X2";
			}
		}
	}
	
	private void startGuess()
	{
		guessTip.SetActive (false);
		guessStart.SetActive (false);
		guessButtons.SetActive (true);
		slotMask.SetActive (true);
	}
	
	private void checkMarry()
	{
		PopViewManager.showWaiting (true);
		ActivityMarryCheckDataHandler.requestActivityMarryCheckData ();
	}
	
	private void checkFinish()
	{
		PopViewManager.showWaiting (false);
		initMarry ();
	}
	
	private void executeMarry(int pIndex)
	{
		choosedIndex = pIndex;
		PopViewManager.showWaiting (true);
		// The third argument flags whether the card at index 2 was picked.
		ActivityMarryExecuteDataHandler.requestActivityMarryExecuteData (choosedIndexes, isDouble, pIndex == 2);
	}
	
	private void executeFinish()
	{
		PopViewManager.showWaiting (false);
		cardMask.SetActive (true);
		// The chosen card opens with Pai_1 for a right guess and Pai_2 for a wrong one.
		brides[choosedIndex].open(GameData.singleTon().activityMarryExecuteData.isRight?"Pai_1":"Pai_2");
		StartCoroutine ("delayOpenOthers");
	}
	
	private IEnumerator delayOpenOthers()
	{
		yield return new WaitForSeconds (0.5f);
		// Half a second later the other cards open. Picking card 0 or 1 gives the other of those
		// two the opposite face and card 2 Pai_1. Picking card 2 gives cards 0 and 1 one face each
		// at random, where an even draw from Random.Range(0,10000) gives Pai_1 to card 0.
		if (choosedIndex == 0) 
		{
			brides[1].open(GameData.singleTon().activityMarryExecuteData.isRight?"Pai_2":"Pai_1");
			brides[2].open("Pai_1");
		}
		else if(choosedIndex == 1)
		{
			brides[0].open(GameData.singleTon().activityMarryExecuteData.isRight?"Pai_2":"Pai_1");
			brides[2].open("Pai_1");
		}
		else
		{
			bool tIsFirstRight = (UnityEngine.Random.Range(0,10000)%2)==0;
			brides[0].open(tIsFirstRight?"Pai_1":"Pai_2");
			brides[1].open(tIsFirstRight?"Pai_2":"Pai_1");
		}
		yield return new WaitForSeconds (1f);
		// After another second a reward or error popup shows; its closeEvent runs checkMarry,
		// which requests the check data again and resets the round.
		if (GameData.singleTon ().activityMarryExecuteData.isRight) 
		{
			BaseView tView = PopViewManager.showTipGetFortune (FortuneType.sp,GameData.singleTon ().activityMarryExecuteData.gainedSP);
			tView.closeEvent+=checkMarry;
		}
		else
		{
			BaseView tView = PopViewManager.showError(true,Localization.instance.Get("Activity_MarryGuessWrong"),false, false);
			tView.closeEvent+=checkMarry;
		}
	}
}
