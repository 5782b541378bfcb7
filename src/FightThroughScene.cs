/*
 * Drives the repeating fight-through run: a map slides along z under a fixed hero model, halts at
 * fixed stop positions, and at each halt offers the choice given by the server-sent state. Control
 * is event based. Start requests detail data, and showDetail fills the labels and stores the
 * state. The player's choice sends a request, and the matching reply event runs choiceFinish or
 * startGame, which advance the stop and request details again. Camera moves are segments of one
 * clip started at set times by the testPlay methods, and stopCamAni picks the follow-up step from
 * processState. Map offset, stop index and adjustment are mirrored into GameData, so a later Start
 * resumes from them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightThroughScene : MonoBehaviour
{
	public GameObject root;
	public Animation camAni;
	public Transform mapTransform;
	public float speed;
	public bool mapRolling;
	
	public Transform masterTrans;
	HeroBehavior master;
	
	public SmoothLookAt camLookAt;
	public Transform lookAtMasterTrans;
	public Transform lookAtEnemyTrans;
	public UISprite mask;
	public UILabel currentFood;
	public UILabel totalFood;
	public UILabel waveToReward;
	public UILabel currentWave;
	public UILabel challengeTimeLeft;
	public UILabel apLabel;
	public UILabel dpLabel;
	public UILabel hpLabel;
	public UILabel mpLabel;
	public UILabel highestWaveLabel;
	public UILabel highestFoodLabel;
	public UILabel initialLabel;
	public UILabel apInitialLabel;
	public UILabel dpInitialLabel;
	public UILabel hpInitialLabel;
	public UILabel mpInitialLabel;
	public GameObject enemies;
	public Transform normalTrans;
	public Transform eliteTrans;
	public ChallengeBox normalBox;
	public ChallengeBox eliteBox;
	public Transform boxTrans;
	Animation boxAniCom;
	public GameObject rewardOpenPart;
	public GameObject rewardBoardPart;
	public UILabel rewardTitleLabel;
	public RewardCell[] rewardCells;
	public AdditionAttribute[] additionAttrs;
	public GameObject startPart;
	public GameObject statePart;
	public GameObject initIncrementPart;
	public GameObject additionIncrementPart;
	public GameObject chooseChallengePart;
	public GameObject rewardPart;
	public GameObject exitPart;
	public ColorFader fogFader1;
	public ColorFader fogFader2;
	
	private float zOffset;
	/// <summary>
	/// Map z values at which the run halts, visited in order from index 0 and wrapping after the
	/// last; Update compares them against zOffset plus adjustment.
	/// </summary>
	float[] stopPositions = new float[] { -50.0f, -90.0f, -130.0f, -160.0f};
	/// <summary>
	/// State copied from the detail data: 0 shows enemies for a challenge choice, 1 the initial
	/// bonus, 2 the paid bonus and 3 the reward box, as handled by showState and showStatePart.
	/// </summary>
	private int currentState;
	private int currentStop;
	/// <summary>
	/// Added to zOffset before the stop test; it is 160 after leaving the last stop, so stop 0
	/// cannot be reached until the map wraps.
	/// </summary>
	private float adjustment;
	
	public Transform bottomLeft;
	public Transform topRight;
	public Transform bottomRight;
	public Transform exitButtonTrans;
	public Transform backgroundTrans;
	
	/// <summary>
	/// True only until the first detail reply, which hides the loading mask and runs initState
	/// once.
	/// </summary>
	bool isInit;
	
	/// <summary>
	/// Name of the single camera clip; the testPlay methods play it from different start times.
	/// </summary>
	string camAnimationState = "animation_camera_moveing";
	/// <summary>
	/// Camera segment last started (0 to 3), read by stopCamAni; -1 before any has played.
	/// </summary>
	int processState = -1;
	
	/// <summary>
	/// Rolling runs time at 1.5x, so normal time is restored when this object goes away.
	/// </summary>
	void OnDestroy()
	{
		Time.timeScale = 1.0f;
	}
	
	void Start ()
	{
		fitScreen();
		
		PopViewManager.uiRoot = root;
		
		GameData.singleTon().isFightingThrough = true;
		
		startPart.SetActive(false);
		
		// Offset, stop and adjustment come from GameData, so re-entering the scene resumes the map
		// where it was left.
		zOffset = GameData.singleTon().fightThroughZOffset;
		mapTransform.position = new Vector3(0, 0, zOffset);
		
		currentStop = GameData.singleTon().currentStop;
		adjustment = GameData.singleTon().adjustment;
		
		// The hero at arrange order 0 becomes the running model; Update does nothing while master
		// is still null.
		ArrangeHero masterArrangeHero = ArrangeData.getArrangeHeroByOrder(0);
		HeroData currentHero = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, masterArrangeHero.heroId);
		GameObject currentModel = ResourceLoader.loadCharacterModel(currentHero.modelID, true); 
		currentModel.transform.parent = masterTrans;
		currentModel.transform.localPosition = Vector3.zero;
		currentModel.transform.localRotation = Quaternion.identity;
		master = currentModel.GetComponent<HeroBehavior>();
		master.init();
		
		PopViewManager.showWaiting(true);
		
		GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle2);
		
		isInit = true;
		
		mask.spriteName = GameData.singleTon().loadingPicName;
		mask.gameObject.SetActive(true);
		
		// The reply raises fightThroughDetialData, which OnEnable binds to showDetail.
		FightThroughDetailDataHandler.requestFightThroughDetailData();
	}
	
	void fitScreen()
	{
		float width = UsefulMath.getRealWidth();
		
		// Anchors are placed from the real screen width so they stay at the edges; with width
		// 1280, bottomLeft goes to x -540 and exitButtonTrans to x 575.
		bottomLeft.localPosition = new Vector3(100 - width * 0.5f, -200, 0);
		topRight.localPosition = new Vector3(width * 0.5f, 210, 0);
		bottomRight.localPosition = new Vector3(width * 0.5f -120, -200, 0);
		exitButtonTrans.localPosition = new Vector3(width * 0.5f - 65, -285, 0f);
		
		// The background is 6 units larger than the screen in each direction, so no edge shows.
		backgroundTrans.localScale = new Vector3(width + 6, UsefulMath.getRealHeight() + 6, 1);
	}
	
	/// <summary>
	/// All three choice replies lead to choiceFinish and the battle stage reply leads to startGame;
	/// OnDisable removes the same five bindings.
	/// </summary>
	void OnEnable()
	{
		GameData.singleTon().registerEvent( CommandName.fightThroughDetialData, showDetail);
		GameData.singleTon().registerEvent( CommandName.fightThroughInitData, choiceFinish );
		GameData.singleTon().registerEvent( CommandName.fightThroughAdditionData, choiceFinish );
		GameData.singleTon().registerEvent( CommandName.fightThroughRewardData, choiceFinish );
		GameData.singleTon().registerEvent( CommandName.battleStageDetailData, startGame );
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent( CommandName.fightThroughDetialData, showDetail);
		GameData.singleTon().unregisterEvent( CommandName.fightThroughInitData, choiceFinish );
		GameData.singleTon().unregisterEvent( CommandName.fightThroughAdditionData, choiceFinish );
		GameData.singleTon().unregisterEvent( CommandName.fightThroughRewardData, choiceFinish );
		GameData.singleTon().unregisterEvent( CommandName.battleStageDetailData, startGame );
	}
	
	void Update()
	{
		if(master == null)
		{
			return;
		}
		
		if(mapRolling)
		{
			// Speed is taken as absolute, so the map always moves toward negative z.
			zOffset -= Time.deltaTime * Mathf.Abs(speed);
			// Wrap: at -170 the offset jumps forward by 160, so -170.2 becomes -10.2. Adjustment
			// is cleared because the wrap it was waiting for has happened.
			if(zOffset <= -170.0f)
			{
				zOffset += 160f;
				adjustment = 0.0f;
				GameData.singleTon().adjustment = adjustment;
			}
			 
			GameData.singleTon().fightThroughZOffset = zOffset;
			mapTransform.position = new Vector3(0, 0, zOffset);
			
			// After leaving the last stop (-160), adjustment is 160 and the target is -50. Since
			// -160 + 160 = 0 is above -50, there is no halt until the wrap puts zOffset near -10
			// with adjustment 0; the halt then comes at -50.
			if(zOffset + adjustment <= stopPositions[currentStop])
			{
				showState();
			}
		}
	}
	
	/// <summary>
	/// Shows queued battle rewards one at a time; each ObtainItemMessage popup gets showReward as
	/// its callback, so closing it shows the next. When the list is empty, the fog clears, camera
	/// segment 3 resumes the run and the exit part appears.
	/// </summary>
	private void showReward()
	{
		Debugger.print("get item count ::::::" + GameData.singleTon().battleRewards.Count);
		
		if(GameData.singleTon().battleRewards.Count <= 0)
		{
			Debugger.print("receive all items!!!!!!!!!!");
			
			showFog(false);
			testPlay3();
			
			exitPart.SetActive(true);
		}
		else
		{
			object obj = GameData.singleTon().battleRewards[0];
			Debugger.print("get item is!!!! ::::::" + obj);
			GameData.singleTon().battleRewards.RemoveAt(0);
			if(obj is ObtainItemMessage)
			{
				Debugger.print("show item !!!!!!!!! ::::::" + obj);
				ObtainItemMessage.showObtainItem((ObtainItemMessage)obj, showReward);
			}
		}
	}
	
	private void openRankView()
	{
		PopViewManager.openView_FightThroughRankList();
	}
	
	/// <summary>
	/// Requires at least one challenge left and the mode open; each failure shows a localized error
	/// and returns. On success, the fog clears and camera segment 1 starts, whose end makes the map
	/// roll.
	/// </summary>
	private void startFightThrough()
	{
		if(GameData.singleTon().fightThroughDetailData.challengeTimeLeft <= 0)
		{
			PopViewManager.showError(true, Localization.instance.Get("FightThrough_NoFightTime"), false, false);
			return;
		}
		
		if(!GameData.singleTon().fightThroughDetailData.isOpen)
		{
			PopViewManager.showError(true, Localization.instance.Get("FightThrough_NotAvailable"), false, false);
			return;
		}
		
		startPart.SetActive(false);
		
		showFog(false);
		testPlay1();
	}
	
	/// <summary>
	/// If a run was under way and the last fight was not lost, the camera is set straight to its
	/// enemy-facing pose and pending rewards are shown. Otherwise the lost flag is cleared and the
	/// intro camera segment plays.
	/// </summary>
	void initState()
	{		
		if(GameData.singleTon().isCheckPlayer)
		{
			GameData.singleTon().isCheckPlayer = false;
			openRankView();
		}
		
		if(GameData.singleTon().isOnTheWay && !GameData.singleTon().fightLost)
		{
			camAni.transform.position = new Vector3(0, 4, 0);
			camAni.transform.rotation = Quaternion.Euler(24.51f, 0, 0);
			camLookAt.target = lookAtEnemyTrans;
			showReward();
		}
		else
		{
			GameData.singleTon().fightLost = false;
			testPlay0();
		}
	}
	
	/// <summary>
	/// Handles every detail reply: the first also hides the mask and calls initState, and each one
	/// refreshes all labels.
	/// </summary>
	private void showDetail()
	{
		PopViewManager.showWaiting(false);
		
		if(isInit)
		{
			isInit = false;
			
			mask.gameObject.SetActive(false);
			
			initState();
		}
		
		master.playAnimation(master.stayAniamtion, false);
		
		FightThroughDetailData fightThroughDetailData = GameData.singleTon().fightThroughDetailData;
		
		currentFood.text = fightThroughDetailData.currentFood.ToString();
		totalFood.text = fightThroughDetailData.maxFood.ToString();
		waveToReward.text = fightThroughDetailData.wavesLeftToReward
			+ Localization.instance.Get("FightThrough_StageAfter");
		currentWave.text = Localization.instance.Get("FightThrough_Number") + fightThroughDetailData.currentWave
			+ Localization.instance.Get("FightThrough_Stage");
		challengeTimeLeft.text = fightThroughDetailData.challengeTimeLeft.ToString();
		apLabel.text = "+" + fightThroughDetailData.attrIncrement.apIncrement.ToString() + "%";
		dpLabel.text = "+" + fightThroughDetailData.attrIncrement.dpIncrement.ToString() + "%";
		hpLabel.text = "+" + fightThroughDetailData.attrIncrement.hpIncrement.ToString() + "%";
		mpLabel.text = "+" + fightThroughDetailData.attrIncrement.mpIncrement.ToString() + "%";
		highestWaveLabel.text = fightThroughDetailData.todayMaxWave
			+ Localization.instance.Get("FightThrough_Stage");
		highestFoodLabel.text = Localization.instance.Get("FightThrough_Obtain")
			+ fightThroughDetailData.todayMaxFood 
			+ Localization.instance.Get("FightThrough_Food");
		
		// showState reads this at the next halt, so the halt uses the last reply received before
		// the map reaches the stop.
		currentState = fightThroughDetailData.state;
	}
	
	/// <summary>
	/// Called from Update at a stop: stops rolling, restores normal time, idles the hero, and sets
	/// up enemies (state 0) or the box (state 3). It then hides the status panel, brings in fog and
	/// plays camera segment 2, whose end shows the choice panel.
	/// </summary>
	private void showState()
	{
		mapRolling = false;
		
		Time.timeScale = 1.0f;
		
		master.playAnimation(master.stayAniamtion, false);
		
		if(currentState == 0)
		{
			showEnemy();
		}
		else if(currentState == 3)
		{
			showBox();
		}
		
		statePart.SetActive(false);
		
		showFog(true);
		testPlay2();
	}
	
	/// <summary>
	/// Shows only the panel for currentState; values outside 0 to 3 change nothing.
	/// </summary>
	private void showStatePart()
	{
		if(currentState == 0)
		{
			initIncrementPart.SetActive(false);
			additionIncrementPart.SetActive(false);
			chooseChallengePart.SetActive(true);
			rewardPart.SetActive(false);
		}
		else if(currentState == 1)
		{
			initIncrementPart.SetActive(true);
			additionIncrementPart.SetActive(false);
			chooseChallengePart.SetActive(false);
			rewardPart.SetActive(false);
			FightThroughDetailData fightThroughDetailData = GameData.singleTon().fightThroughDetailData;
			initialLabel.text = string.Format(Localization.instance.Get("FightThrough_InitialAddition")
				, fightThroughDetailData.lastMaxFood, fightThroughDetailData.initialAddition);
			
			apInitialLabel.text = "+" + fightThroughDetailData.initialAddition.ToString() + "%";
			dpInitialLabel.text = "+" + fightThroughDetailData.initialAddition.ToString() + "%";
			hpInitialLabel.text = "+" + fightThroughDetailData.initialAddition.ToString() + "%";
			mpInitialLabel.text = "+" + fightThroughDetailData.initialAddition.ToString() + "%";
		}
		else if(currentState == 2)
		{
			initIncrementPart.SetActive(false);
			
			additionIncrementPart.SetActive(true);
			chooseChallengePart.SetActive(false);
			rewardPart.SetActive(false);
			
			// Indexes 0 to 3 stand for ap, dp, hp and mp; only nonzero increments get a slot.
			List<int> tLabelIndex = new List<int>();
			FightThroughDetailData fightThroughDetailData = GameData.singleTon().fightThroughDetailData;
			if(fightThroughDetailData.attrAddtionIncrement.apIncrement != 0)
			{
				tLabelIndex.Add(0);
			}
		
			if(fightThroughDetailData.attrAddtionIncrement.dpIncrement != 0)
			{
				tLabelIndex.Add(1);
			}
			
			if(fightThroughDetailData.attrAddtionIncrement.hpIncrement != 0)
			{
				tLabelIndex.Add(2);
			}
			
			if(fightThroughDetailData.attrAddtionIncrement.mpIncrement != 0)
			{
				tLabelIndex.Add(3);
			}
			
			// Each entry gets the increment in both first arguments, plus a flag that is true when
			// current food is at least that increment.
			additionAttrs[0].configAdditionAttribute(fightThroughDetailData.attrAddtionIncrement.apIncrement
			, fightThroughDetailData.attrAddtionIncrement.apIncrement
			, fightThroughDetailData.currentFood >= fightThroughDetailData.attrAddtionIncrement.apIncrement);
			
			additionAttrs[1].configAdditionAttribute(fightThroughDetailData.attrAddtionIncrement.dpIncrement
			, fightThroughDetailData.attrAddtionIncrement.dpIncrement
			, fightThroughDetailData.currentFood >= fightThroughDetailData.attrAddtionIncrement.dpIncrement);
			
			additionAttrs[2].configAdditionAttribute(fightThroughDetailData.attrAddtionIncrement.hpIncrement
			, fightThroughDetailData.attrAddtionIncrement.hpIncrement
			, fightThroughDetailData.currentFood >= fightThroughDetailData.attrAddtionIncrement.hpIncrement);
			
			additionAttrs[3].configAdditionAttribute(fightThroughDetailData.attrAddtionIncrement.mpIncrement
			, fightThroughDetailData.attrAddtionIncrement.mpIncrement
			, fightThroughDetailData.currentFood >= fightThroughDetailData.attrAddtionIncrement.mpIncrement);
				
			// Visible entries are laid out right to left, 250 apart: i = 0, 1, 2 give x 250, 0,
			// -250.
			for(int i = 0; i < tLabelIndex.Count; i++)
			{		
				additionAttrs[tLabelIndex[i]].gameObject.SetActive(true);
				additionAttrs[tLabelIndex[i]].transform.localPosition = new Vector3(-250 * i + 250, 0, 0);
			}
		}
		else if(currentState == 3)
		{			
			initIncrementPart.SetActive(false);
			additionIncrementPart.SetActive(false);
			chooseChallengePart.SetActive(false);
			rewardPart.SetActive(true);
		}
	}
	
	private void showEnemy()
	{
		enemies.SetActive(true);
		normalBox.configChallengeBox(GameData.singleTon().fightThroughDetailData.normalNPC, normalTrans);
		eliteBox.configChallengeBox(GameData.singleTon().fightThroughDetailData.eliteNPC, eliteTrans);
	}
	
	/// <summary>
	/// The prefab is loaded from Resources on each call. The parent of its animated child goes
	/// under boxTrans with an identity local transform, and the box opens after a one-second
	/// coroutine.
	/// </summary>
	private void showBox()
	{
		boxAniCom = ((GameObject)Instantiate(Resources.Load("Others/box"))).GetComponentInChildren<Animation>();
		boxAniCom.transform.parent.parent = boxTrans;
		boxAniCom.transform.parent.localPosition = Vector3.zero;
		boxAniCom.transform.parent.localRotation = Quaternion.identity;
		boxAniCom.transform.parent.localScale = Vector3.one;
		
		StartCoroutine("autoOpenBox");
	}
	
	/// <summary>
	/// Moves to the next stop index, wrapping to 0, and stores it. From index 3 it sets adjustment
	/// 160 and index 0; from index 1 it sets adjustment 0 and index 2.
	/// </summary>
	private void toNextStop()
	{
		if(currentStop == stopPositions.Length - 1)
		{
			adjustment = 160;
		}
		else
		{
			adjustment = 0;
		}
		
		currentStop++;
		
		if(currentStop == stopPositions.Length)
		{
			currentStop = 0;
		}
		
		GameData.singleTon().currentStop = currentStop;
		GameData.singleTon().adjustment = adjustment;
		
	}
	
	/// <summary>
	/// The mode arrives as a string parsed with int.Parse, which throws on non-numeric text. It is
	/// stored as challengeType and sent with the battle request, whose reply runs startGame.
	/// </summary>
	private void chooseChallenge(string pMode)
	{
		GameData.singleTon().challengeType = int.Parse(pMode);
		PopViewManager.showWaiting(true);
		BattleDataRequester.requestBattleFightThroughData(int.Parse(pMode));
	}
	
	/// <summary>
	/// The selection is parsed and sent; the reply event calls choiceFinish, as it does for
	/// chooseAdditionIncrement.
	/// </summary>
	private void chooseInitIncrement(string pSelection)
	{			
		PopViewManager.showWaiting(true);
		FightThroughInitDataHandler.requestFightThroughInitData(int.Parse(pSelection));
	}
	
	private void chooseAdditionIncrement(string pSelection)
	{
		PopViewManager.showWaiting(true);
		FightThroughAdditionDataHandler.requestFightThroughAdditionData(int.Parse(pSelection));
	}
	
	/// <summary>
	/// Resets the box panels, destroys the box instance from showBox and requests the reward, whose
	/// reply calls choiceFinish. boxAniCom is dereferenced, so showBox must have run first.
	/// </summary>
	private void rewardSure()
	{
		rewardOpenPart.SetActive(true);
		rewardBoardPart.SetActive(false);
		
		Destroy(boxAniCom.transform.parent.gameObject);
		
		PopViewManager.showWaiting(true);
		FightThroughRewardDataHandler.requestFightThroughRewardData();
	}
	
	/// <summary>
	/// Common end of every choice: advance the stop, clear fog, play camera segment 3 (which
	/// resumes rolling) and hide all choice panels. Fresh details are then fetched so currentState
	/// is set before the next halt.
	/// </summary>
	private void choiceFinish()
	{
		PopViewManager.showWaiting(false);
		toNextStop();
		
		showFog(false);
		testPlay3();
		
		initIncrementPart.SetActive(false);
		additionIncrementPart.SetActive(false);
		chooseChallengePart.SetActive(false);
		rewardPart.SetActive(false);
		
		PopViewManager.showWaiting(true);
		FightThroughDetailDataHandler.requestFightThroughDetailData();
	}
	
	/// <summary>
	/// Plays the box animation if one exists, and half a second later delayOpenBox shows the reward
	/// board.
	/// </summary>
	private void openBox()
	{
		if(boxAniCom!=null)
		{
			boxAniCom.Play();
		}
		
		StartCoroutine(delayOpenBox());
	}
	
	IEnumerator autoOpenBox()
	{
		yield return new WaitForSeconds(1);
		openBox();
	}
	
	IEnumerator delayOpenBox()
	{
		yield return new WaitForSeconds(0.5f);
		
		rewardOpenPart.SetActive(false);
		rewardBoardPart.SetActive(true);
		
		// With two or more challenges left, the first title is used; otherwise the title depends
		// on whether any rewards exist.
		if(GameData.singleTon().fightThroughDetailData.challengeTimeLeft>=2)
		{
			rewardTitleLabel.text = Localization.instance.Get("FightThrough_FirstYes");
		}
		else if(GameData.singleTon().fightThroughDetailData.rewards.Count > 0)
		{
			rewardTitleLabel.text = Localization.instance.Get("FightThrough_SecondYes");
		}
		else
		{
			rewardTitleLabel.text = Localization.instance.Get("FightThrough_SencondNo");	
		}
		
		// Cells are centred 180 apart: with 3 rewards the start is -180, giving x -180, 0 and 180.
		// Cells beyond the reward count stay hidden.
		int tStartPos = (GameData.singleTon().fightThroughDetailData.rewards.Count - 1) * -90;
		for(int i = 0; i < rewardCells.Length; i++)
		{
			rewardCells[i].gameObject.SetActive(false);
			if(i < GameData.singleTon().fightThroughDetailData.rewards.Count)
			{
				rewardCells[i].gameObject.SetActive(true);
				rewardCells[i].transform.localPosition = new Vector3(tStartPos + i * 180, 0, 0);
				rewardCells[i].configRewardCell(GameData.singleTon().fightThroughDetailData.rewards[i]);
				
			}
		}	
		
		// Pending battle rewards are dropped once the box board is shown.
		GameData.singleTon().battleRewards.Clear();
	}
	
	/// <summary>
	/// Reply to the battle request: advances the stop so the run continues from the next one.
	/// </summary>
	private void startGame()
	{
		toNextStop();
		GameData.singleTon().isReplay = false;
	}
	
	/// <summary>
	/// Resets every stored run value to its starting point (offset -20, stop 0, adjustment 0)
	/// before loading the main scene, so the next entry starts fresh.
	/// </summary>
	private void backToMainScene()
	{	
		GameData.singleTon().isFightingThrough = false;
		GameData.singleTon().isOnTheWay = false;
		GameData.singleTon().fightThroughZOffset = -20;
		
		GameData.singleTon().currentStop = 0;
		GameData.singleTon().adjustment = 0;
		
		GameData.singleTon().currentSceneMgr.loadScene("land_0");
	}
	
	/// <summary>
	/// Hiding fades over 3 seconds and showing over 1; excute receives the inverse of pShow.
	/// </summary>
	private void showFog(bool pShow)
	{
		if(pShow == false)
		{
			fogFader1.fadeTime = 3.0f;
			fogFader2.fadeTime = 3.0f;
			
			fogFader1.excute(true);
			fogFader2.excute(true);
		}
		else
		{
			fogFader1.fadeTime = 1.0f;
			fogFader2.fadeTime = 1.0f;
			
			fogFader1.excute(false);
			fogFader2.excute(false);
		}
	}
	
	/// <summary>
	/// The four testPlay methods share one clip, starting at 0, 0.751, 2.501 and 4.001 seconds, and
	/// record the segment in processState. Segments 0 and 1 look at the hero, 2 and 3 at the enemy
	/// side.
	/// </summary>
	private void testPlay0()
	{		
		processState = 0;
		
		camLookAt.target = lookAtMasterTrans;
		
		camAni[camAnimationState].time = 0.0f;
		camAni.Play(camAnimationState);
	}
	
	private void testPlay1()
	{		
		processState = 1;
		
		camLookAt.target = lookAtMasterTrans;
		
		camAni[camAnimationState].time = 0.751f;
		camAni.Play(camAnimationState);
	}
	
	private void testPlay2()
	{		
		processState = 2;
		
		camLookAt.target = lookAtEnemyTrans;
		
		camAni[camAnimationState].time = 2.501f;
		camAni.Play(camAnimationState);
	}
	
	private void testPlay3()
	{		
		processState = 3;
		
		camLookAt.target = lookAtEnemyTrans;
		
		camAni[camAnimationState].time = 4.001f;
		camAni.Play(camAnimationState);
	}
	
	/// <summary>
	/// Follow-up for the last segment: 0 shows the start, status and exit panels; 1 begins the run;
	/// 2 shows the choice panel; 3 restores the status panel and resumes rolling. The clip is
	/// stopped in every case.
	/// </summary>
	private void stopCamAni()
	{
		if(processState == 0)
		{
			startPart.SetActive(true);
			statePart.SetActive(true);
			exitPart.SetActive(true);
		}
		else if(processState == 1)
		{
			GameData.singleTon().isOnTheWay = true;
			mapRolling = true;
			
			// Rolling runs at 1.5x time; showState and OnDestroy set it back to 1.
			Time.timeScale = 1.5f;
			master.playAnimation(master.runAnimation, false);
		}
		else if(processState == 2)
		{
			showStatePart();
		}
		else if(processState == 3)
		{
			statePart.SetActive(true);
			mapRolling = true;
			
			Time.timeScale = 1.5f;
			master.playAnimation(master.runAnimation, false);
			
			camLookAt.target = lookAtMasterTrans;
		}
		
		
		camAni.Stop();
	}
}
