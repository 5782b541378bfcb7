/*
 * Runs one scripted battle from GameData.battleStageDetailData. Start publishes this object's
 * containers and managers into the GameData singleton, spawns both sides at their order slots,
 * builds a death lookup and starts the opening coroutine. takeActions plays each round's actions
 * one after another by chaining itself. After a round, it either starts networkTurn again or, once
 * roundIndex reaches the round count, calls finalScene. runFinalCompete stages the duel camera
 * sequence. finalScene ends in backToScene, which clears GameData and asks the PrologBattle to
 * show its next segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrologGameLogic : GameLogic
{
	public PrologBattle battleController;

	/// <summary>
	/// When true, openScene plays the long intro (fader, start board, shake, camera lay-down);
	/// otherwise the camera is placed directly.
	/// </summary>
	public bool needStart = false;

	/// <summary>
	/// Used only in the short intro: a duel starts networkTurn immediately instead of after 2 s.
	/// </summary>
	public bool isDuel = false;

	void OnDestroy()
	{
		// Pairs with Start setting isInGame to true, so the flag drops when this battle object is
		// destroyed.
		GameData.singleTon().isInGame = false;
	}

	void Start ()
	{
		// Every WaitForSeconds in this battle runs 1.6x faster; for example, a 2 s wait lasts 1.25
		// s of real time.
		Time.timeScale = 1.6f;

		GameData.singleTon().stateShowerBox = stateShowers;
		GameData.singleTon().effectBox = effectContainer;
		GameData.singleTon().jumpTextBox = jumpTextContainer;
		
		GameData.singleTon().isInGame = true;
		GameData.singleTon().currentGame = this;
		
		// CharacterManager and SkillManager must sit on this same GameObject, and they must be
		// registered before initScene, which creates characters through currentCharacterMgr.
		GameData.singleTon().currentCharacterMgr = GetComponent<CharacterManager>();
		GameData.singleTon().currentSkillMgr = GetComponent<SkillManager>();

		Debugger.print("current Game :: " + GameData.singleTon().currentGame);

		battleStageDetailData = GameData.singleTon().battleStageDetailData;

		// Music changes only for arena, chapter or treasure-hunt runs; otherwise the music
		// PrologBattle.Start selected keeps playing.
		if(GameData.singleTon().isInArena)
		{
			GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle2);
		}
		else if(GameData.singleTon().focusChapter || GameData.singleTon().isTreasureHunt)
		{
			GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle1);
		}
		
		initScene();

		GuideMananger.Instance.ActionTarget = gameObject;
	}

	void backToScene()
	{
		// GameData is cleaned before showNext, which destroys this segment's object and loads the
		// next segment's data.
		GameData.singleTon().cleanUp();
		camerist.clearTex();
		
		battleController.showNext();
	}

	void initScene()
	{
		foreach(BattleCharacter tBattleCharacter in battleStageDetailData.heros)
		{
			// Each character's order field picks its spawn slot in heroTrans (enemyTrans below),
			// so order must stay within those arrays.
			Vector3 tPosition = heroTrans[tBattleCharacter.order].position;
			GameData.singleTon().currentCharacterMgr.createCharacter(tPosition, 1, 1, tBattleCharacter, true);
		}
		
		foreach(BattleCharacter tBattleCharacter in battleStageDetailData.enemys)
		{
			Vector3 tPosition = enemyTrans[tBattleCharacter.order].position;
			GameData.singleTon().currentCharacterMgr.createCharacter(tPosition, -1, 0, tBattleCharacter, true);
		}
		
		// Maps characterID to isDead for both sides. Enemies are written second, so on a shared ID
		// the enemy entry wins.
		resultDic = new Dictionary<long, int>();
		
		foreach(CharacterResult tCharacter in battleStageDetailData.result.heros)
		{
			resultDic[tCharacter.characterID] = tCharacter.isDead;
		}
		foreach(CharacterResult tCharacter in battleStageDetailData.result.enemys)
		{
			resultDic[tCharacter.characterID] = tCharacter.isDead;
		}
		
		gameUI.initGameUI();

		StartCoroutine(openScene());
		
	}

	IEnumerator openScene()
	{
		if(needStart)
		{
			// Scaled timeline: blink, 1 s, start board, 0.3 s, shake, 2 s, lay-down; that is 3.3 s
			// before play starts, about 2.1 s real at timeScale 1.6.
			numberPadFader.blink(2f);

			yield return new WaitForSeconds(1.0f);

			startBoard.SetActive(true);

			yield return new WaitForSeconds(0.3f);
			
			mainCamShakeAni.Play("camera_shak_animation");

			yield return new WaitForSeconds(2.0f);

			camMgr.startLayDown(1.5f);

			// Combat starts while the camera is still laying down; manual camera control is handed
			// over 3 s later.
			StartCoroutine(networkTurn(0));

			yield return new WaitForSeconds(3.0f);

			camMgr.underControl = true;
		}
		else
		{
			// In the short path, the camera pose and field of view are set directly instead of
			// animated.
			mainCameraTrans.position = new Vector3(-14.867f, 11.079f, -11.553f);
			mainCameraTrans.rotation = Quaternion.Euler(23.48f, 52.15f, 0.0f);
			mainCam.fov = 50.0f;
			if(isDuel)
			{
			StartCoroutine(networkTurn(0));
			}
			else
			{
				StartCoroutine(networkTurn(2.0f));
			}
		}
	}

	protected virtual IEnumerator takeActions(float pDelayTime)
	{
		yield return new WaitForSeconds(pDelayTime);

		// The current action is read before actionIndex is incremented, so actionIndex always
		// points at the following action.
		BattleAction tAction = currentRound.actions[actionIndex];
		HeroBehavior tHBNa = GameData.singleTon().currentCharacterMgr.getCharacter(tAction.attackerID);
		HeroBehavior tHBNb = GameData.singleTon().currentCharacterMgr.getCharacter(tAction.suffererID);

		battleStr += tHBNa.characterID + " attacked " + tHBNb.characterID + "\n";
		Debugger.print(battleStr);

		actionIndex++;

		HeroBehavior currentAttacker = GameData.singleTon().currentCharacterMgr.getCharacter(tAction.attackerID);

		// The attacker learns who acts after it: 0 means no further action this round, otherwise
		// it holds the next action's attacker ID. For example, with 3 actions, the calls on
		// indices 0 and 1 set the next attacker, and the call on index 2 leaves 0.
		currentAttacker.nextAttackerID = 0;

		Debug.LogWarning("currentAttacker:" + currentRound.actions.Count);

		if(actionIndex < currentRound.actions.Count)
		{
			// there are still attack coming next
			BattleAction tNextAction = currentRound.actions[actionIndex];
			Debug.LogWarning("nextAction:" + tNextAction.skillID + ":::" + tNextAction.sufferers.Count + "-->" + tNextAction.sufferers[0].hurtPoint);
			currentAttacker.nextAttackerID = tNextAction.attackerID;
		}
		
		// The attacker's action returns its duration, and the coroutine waits that long before
		// moving on.
		float actionTime = currentAttacker.action(tAction);
		
		yield return new WaitForSeconds(actionTime);

		if(actionIndex >= currentRound.actions.Count)
		{
			// The round is finished, so the index rewinds to 0 for the next round.
			actionIndex = 0;

			if(roundIndex >= battleStageDetailData.rounds.Count)
			{
				// do final rounds
				StartCoroutine(finalScene(0));
			}
			else
			{
				StartCoroutine(networkTurn(1.5f));
			}
		}
		else
		{
			// Chains to the next action of the same round with no extra delay.
			StartCoroutine(takeActions(0));
		}
		
	}

	protected override IEnumerator runFinalCompete(float pDelayTime)
	{
		Time.timeScale = 1.2f;

		gameUI.speedButtons.SetActive(false);
		gameUI.informationPart.SetActive(false);

		// Takes the camera out of manual control for the scripted duel.
		camMgr.underControl = false;

		// The enter camera copies the main camera's field of view and pose, so the switch does not
		// jump.
		enterCamera.changeDepth(2, true);
		enterCamera.camera.fieldOfView = mainCam.fieldOfView;
		enterCamera.transform.position = mainCameraTrans.position;
		enterCamera.transform.rotation = mainCameraTrans.rotation;
		
		// The fade lasts pDelayTime - 1 seconds; for example, with pDelayTime 3 it takes 2 s and
		// ends 1 s before the wait below.
		mfader.startFade(pDelayTime - 1f, 0.0f, 1.0f);
		GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Charge);
		
		
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
		{
			if(!tHBN.isDead)
			{
				tHBN.showState(false);
				tHBN.showMagic();
				tHBN.changeLayerTo(9);
			}
		}
		
		yield return new WaitForSeconds(pDelayTime);
		
		
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
		{
			if(!tHBN.isDead)
			{
				tHBN.hideMagic();
			}
		}
		// The main camera is turned off while the hero and enemy cameras each show their side
		// running forward.
		enterCamera.changeDepth(-2, false);
		mainCam.enabled = false;

		heroCamera.changeDepth(2, true);
		heroCamera.startWithSpeed(15);
		
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getHeroCharacters())
		{
			if(!tHBN.isDead)
			{
				// Living heroes run 30 units along their facing at double run-animation speed, on
				// layer 11. After the 2.1 s wait they are snapped to their duel slots on layer 9.
				Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 30;
				tHBN.aniCom[tHBN.runAnimation].speed = 2;
				tHBN.changeLayerTo(11);
				tHBN.moveTo(targetPosition, targetPosition, 15);
			}
		}
		yield return new WaitForSeconds(2.1f);
		
		heroCamera.changeDepth(-2, false);
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getHeroCharacters())
		{
			if(!tHBN.isDead)
			{
				tHBN.changeLayerTo(9);
				tHBN.transform.position = heroDuelTrans[tHBN.order].position;
			}
		}

		enemyCamera.changeDepth(2, true);
		enemyCamera.startWithSpeed(15);
		
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getEnemyCharacters())
		{
			if(!tHBN.isDead)
			{
				// This is the same pass for enemies, using layer 12 and a run-animation speed of
				// 2.5.
				Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 30;
				tHBN.aniCom[tHBN.runAnimation].speed = 2.5f;
				tHBN.changeLayerTo(12);
				tHBN.moveTo(targetPosition, targetPosition, 15);
			}
		}
		yield return new WaitForSeconds(2.1f);
		
		enemyCamera.changeDepth(-2, false);
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getEnemyCharacters())
		{
			if(!tHBN.isDead)
			{
				tHBN.changeLayerTo(9);
				tHBN.transform.position  = enemyDuelTrans[tHBN.order].position;
			}
		}
		
		mainCam.enabled = true;
		// The final camera is bound to the main camera's transform, and the main camera takes on
		// the final camera's field of view.
		finalCamera.changeDepth(2, true);
		mainCam.fieldOfView = finalCamera.camera.fieldOfView;
		finalCamera.bindCamera(mainCameraTrans);
		finalCamera.startWithSpeed(16);
		
		// The mask is set to half alpha before the fader call that starts from 0.5.
		mask.color = new Color(mask.color.r, mask.color.g, mask.color.b, 0.5f);
		mfader.startFade(2.0f, 0.5f, 0.0f);
		
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
		{
			if(!tHBN.isDead)
			{
				Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 28;
				tHBN.moveTo(targetPosition, targetPosition, 14);
				tHBN.changeLayerTo(15);
			}
		}
		yield return new WaitForSeconds(2.1f);
		
		gameUI.bars.SetActive(true);
		gameUI.informationPart.SetActive(true);
		gameUI.hideHPBars();
		
		FinalRound tDule = currentRound.duel;
		// The bars split by combined HP+MP per side. For example, a hero side of 600+200 against
		// an enemy side of 300+100 gives 800/1200, so the hero bar is 0.667 and the enemy bar
		// 0.333. The float cast prevents integer division.
		int totalHP = tDule.heroTotalHP + tDule.enemyTotalHP;
		int totalMP = tDule.heroTotalMP + tDule.enemyTotalMP;
		
		float heroPercent = (tDule.heroTotalHP + tDule.heroTotalMP) / (float)(totalHP + totalMP);
		float enemyPercent = 1 - heroPercent;
		
		gameUI.heroBar.slideTo(heroPercent, 3, 0);
		gameUI.enemyBar.slideTo(enemyPercent, 3, 0);

		camBlur.enabled = true;
		Instantiate(Resources.Load("smallExplosion"), new Vector3(-10, 3, 0), Quaternion.identity);
		
		GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Fight);

		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
		{
			if(!tHBN.isDead)
			{
				Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 3;
				// Run-animation speed 0.1 and a short 3-unit move give the clash a slow-motion
				// look for the 3 s wait.
				tHBN.aniCom[tHBN.runAnimation].speed = 0.1f;
				tHBN.moveTo(targetPosition, targetPosition, 1);
			}
		}
		
		yield return new WaitForSeconds(3.0f);

		finalCamera.changeDepth(-2, false);
		finalCamera.bindCamera(null);
		
		// All characters return to layer 9 here, dead ones included, unlike the passes above.
		foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
		{
			tHBN.changeLayerTo(9);
		}
		
		GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Bump);
		Instantiate(Resources.Load("Explosion"), new Vector3(-12, 2, 0), Quaternion.identity);
		
		StartCoroutine(finalScene(0.5f));
	}

	protected override IEnumerator finalScene(float pDelay)
	{
		// Waits pDelay, then hands control to backToScene, which advances the PrologBattle.
		yield return new WaitForSeconds(pDelay);

		backToScene();
	}
}
