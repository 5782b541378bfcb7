/*
 * Drives a boss event screen through three panels: start (boss inactive, with a countdown), ready
 * (boss model loaded) and fight (live HP, recovery cooldown, inspire buff and ranks). Server
 * replies arrive as GameData events, which are registered only while the component is enabled, and
 * each handler redraws from the matching GameData field. Coroutines poll check data and fight
 * detail every 5 seconds until a later panel stops them. TimerCounter ticks drive the countdown
 * labels, and bossGameLogic's gameOverEvent sends the screen back to the fight detail view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossScene : MonoBehaviour
{
	public GameObject root;

	public UILabel labelGold;
	public UILabel labelBossToken;

	public UILabel labelNextTime;
	public UILabel labelLastKillerName;
	public UILabel labelLastKillerWinToken;
	public TimerCounter openTimer;

	public UILabel labelBossName;
	public UILabel labelLastTime;
	public TimerCounter lastTimeTimer;
	public View_BossRTPlayerRank rtRankView;
	public UISprite spriteBossIcon;
	public UILabel labelBossInformation;
	public UISlider sliderBossHPBar;
	public UILabel labelBossHP;
	public BossGameLogic bossGameLogic;
	
	public TimerCounter recoverTimer;
	public UILabel labelRecoverTimer;
	public UISlider sliderRecoverTimer;
	public UILabel labelRecoverCost;
	public GameObject challengeWord;
	public GameObject recoverWord;

	public BoxCollider inspireButton;
	public UILabel labelInspireCost;
	public UILabel labelInspireEffect;
	public GameObject inspireEffect;

	public Transform leftBoard1;
	public Transform leftBoard2;
	public Transform leftBoard3;
	public Transform bottomLeft;
	public Transform bottomRight;
	public GameObject startPart;
	public GameObject readyPart;
	public GameObject fightPart;
	public GameObject rankButton;
	public GameObject rtRankButton;
	public GameObject battleButton;
	public GameObject recoverPart;

	private bool isAutoShowDamage;

	void OnEnable()
	{
		// Each handler is removed in OnDisable with the same method group. Delegate equality
		// compares method and instance, so each register call is paired with its unregister.
		GameData.singleTon().registerEvent(CommandName.playerData, refreshFortune);
		GameData.singleTon().registerEvent(CommandName.bossCheckData, checkFinish);
		GameData.singleTon().registerEvent(CommandName.bossFightDetailData, fightDetailFinish);
		GameData.singleTon().registerEvent(CommandName.battleBossDetailData, gameDataFinish);
		GameData.singleTon().registerEvent(CommandName.bossInspireData, inspireFinish);
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerData, refreshFortune);
		GameData.singleTon().unregisterEvent(CommandName.bossCheckData, checkFinish);
		GameData.singleTon().unregisterEvent(CommandName.bossFightDetailData, fightDetailFinish);
		GameData.singleTon().unregisterEvent(CommandName.battleBossDetailData, gameDataFinish);
		GameData.singleTon().unregisterEvent(CommandName.bossInspireData, inspireFinish);
	}

	void Start()
	{
		// Assigned before any PopViewManager call that Start makes later, such as the waiting
		// popup in checkBoss.
		PopViewManager.uiRoot = root;

		// Offsets come from half the real screen width, which pins the boards to the screen edges.
		// With width 1280, leftBoard1 sits at x 640 - 267 = 373 and bottomLeft at x 175 - 640 =
		// -465.
		leftBoard1.localPosition = new Vector3(UsefulMath.getRealWidth() * 0.5f - 267f, 0, 0);
		leftBoard2.localPosition = new Vector3(UsefulMath.getRealWidth() * 0.5f - 150f, 0, 0);
		leftBoard3.localPosition = new Vector3(UsefulMath.getRealWidth() * 0.5f - 150f, 0, 0);
		bottomLeft.localPosition = new Vector3(175f - UsefulMath.getRealWidth() * 0.5f, 0, 0);
		bottomRight.localPosition = new Vector3(UsefulMath.getRealWidth() * 0.5f - 285f, 0, 0);
		GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle2);

		startPart.SetActive(true);
		readyPart.SetActive(false);
		fightPart.SetActive(false);
		rankButton.SetActive(true);
		rtRankButton.SetActive(false);

		// Subscribed once here. Each tick passes the remaining milliseconds to the handler.
		openTimer.countEvent += waitCheckAgain;
		lastTimeTimer.countEvent += waitFightFinish;
		recoverTimer.countEvent += waitRecoverTime;

		bossGameLogic.gameOverEvent += gameOver;

		// Draws the current gold and tokens at once instead of waiting for a playerData event.
		refreshFortune();
		checkBoss();
	}

	private void refreshFortune()
	{
		labelGold.text = NounMapper.getShortNumber(GameData.singleTon().playerData.gold);
		labelBossToken.text = NounMapper.getShortNumber(GameData.singleTon().playerData.bossToken);
	}

	/// <summary>
	/// Sends one request and then restarts the 5-second poll. Stopping by name first keeps a repeat
	/// call, such as the one from waitCheckAgain, from stacking a second polling chain.
	/// </summary>
	private void checkBoss()
	{
		PopViewManager.showWaiting(true);
		BossDataRequester.requestBossCheckData();
		StopCoroutine("autoRequestCheckBoss");
		StartCoroutine("autoRequestCheckBoss");
	}

	private void checkFinish()
	{
		PopViewManager.showWaiting(false);

		// An inactive boss leads to the start panel with its countdown. An active boss leads to
		// the ready panel, which also ends the check polling.
		if(!GameData.singleTon().bossCheckData.isActive)
		{
			showStart();
		}
		else
		{
			showReady();
		}
	}

	/// <summary>
	/// Each run waits 5 s, requests again and starts a fresh copy of itself. The chain ends only
	/// when StopCoroutine is called with this name on this component.
	/// </summary>
	private IEnumerator autoRequestCheckBoss()
	{
		yield return new WaitForSeconds(5f);
		BossDataRequester.requestBossCheckData();
		StartCoroutine("autoRequestCheckBoss");
	}

	/// <summary>
	/// Runs on each openTimer tick. Once the remaining time reaches zero or less, the boss state is
	/// checked again.
	/// </summary>
	private void waitCheckAgain(long pMS)
	{
		labelNextTime.text = UsefulMath.getTime(pMS);

		if(pMS <= 0)
		{
			checkBoss();
		}
	}

	/// <summary>
	/// Called from gameOver, so finishing a battle returns to the detail view and restarts its
	/// polling.
	/// </summary>
	private void checkFightDetail()
	{
		PopViewManager.showWaiting(true);
		BossDataRequester.requestBossFightDetailData();
		StartCoroutine("autoRefreshFightDetail");
	}

	private void fightDetailFinish()
	{
		PopViewManager.showWaiting(false);
		showFightDetail();
	}

	/// <summary>
	/// Uses the same 5-second self-restarting chain as the check poll. It is stopped in showGame,
	/// or in showFightDetail once the fight has ended.
	/// </summary>
	private IEnumerator autoRefreshFightDetail()
	{
		yield return new WaitForSeconds(5f);
		BossDataRequester.requestBossFightDetailData();
		StartCoroutine("autoRefreshFightDetail");
	}

	private void waitFightFinish(long pMS)
	{
		labelLastTime.text = UsefulMath.getMinuteTime(pMS);

		// This uses integer division, so 999 ms gives 0 and the label is pinned to zero for the
		// last second and for any negative value.
		if(pMS / 1000 <= 0)
		{
			labelLastTime.text = UsefulMath.getMinuteTime(0);
		}
	}

	/// <summary>
	/// The recovery countdown is stopped before battle data is requested. gameDataFinish then
	/// switches to the game.
	/// </summary>
	private void enterBossGame()
	{
		recoverTimer.stopCountSeconds();
		PopViewManager.showWaiting(true);
		BattleDataRequester.requestBattleBossData();
	}

	private void gameDataFinish()
	{
		PopViewManager.showWaiting(false);

		showGame();
	}

	private void gameOver()
	{
		checkFightDetail();
	}

	private void waitRecoverTime(long pMS)
	{
		// The label shows whole seconds and the slider shows the fraction left. With 15000 ms left
		// of a 60000 ms maximum, the slider value is 0.25.
		labelRecoverTimer.text = string.Format(Localization.instance.Get("Boss_RecoverTimer"), pMS / 1000);
		sliderRecoverTimer.sliderValue = (float)pMS / (float)GameData.singleTon().bossFightDetailData.recoverDetail.maxRecoverTime;

		// With under a second left, the recovery overlay is hidden and the challenge word replaces
		// the recover word.
		if(pMS / 1000 <= 0)
		{
			recoverPart.SetActive(false);
			
			challengeWord.SetActive(true);
			recoverWord.SetActive(false);
		}
	}

	private void inspire()
	{
		BossDataRequester.requestBossInspireData();
	}

	private void inspireFinish()
	{
		// Mirrors the inspire block of showFightDetail but reads bossInspireData. When isAvailable
		// is true, the effect shows, the cost hides and the button collider is disabled. When it
		// is false, the opposite happens.
		labelInspireCost.text = GameData.singleTon().bossInspireData.inspireDetail.goldCost.ToString();
		labelInspireCost.transform.parent.gameObject.SetActive(!GameData.singleTon().bossInspireData.inspireDetail.isAvailable);
		inspireEffect.SetActive(GameData.singleTon().bossInspireData.inspireDetail.isAvailable);
		inspireButton.enabled = !GameData.singleTon().bossInspireData.inspireDetail.isAvailable;
		labelInspireEffect.gameObject.SetActive(GameData.singleTon().bossInspireData.inspireDetail.isAvailable);
		labelInspireEffect.text = string.Format(Localization.instance.Get("Boss_PowerAdd"), GameData.singleTon().bossInspireData.inspireDetail.effectPoint);
	}

	private IEnumerator autoShowPlayerHurts()
	{
		// The count is clamped to at most 5 entries, and each entry is 0.8 s apart. With 8
		// entries, the first 5 play over 4 s.
		int tMaxCount = Mathf.Clamp(GameData.singleTon().bossFightDetailData.playerFightDetails.Count, 0, 5);
		
		for(int i = 0; i < tMaxCount; i++)
		{
			PlayerFightDetail tPlayerFight = GameData.singleTon().bossFightDetailData.playerFightDetails[i];
			bossGameLogic.hurtBoss(string.Format(Localization.instance.Get("Boss_MakeDamage"), tPlayerFight.playerName, tPlayerFight.damage));
			yield return new WaitForSeconds(0.8f);
		}
	}

	private void showStart()
	{
		startPart.SetActive(true);
		readyPart.SetActive(false);
		fightPart.SetActive(false);
		rankButton.SetActive(true);
		rtRankButton.SetActive(false);
		
		// Restarts the countdown from the server's nextTimeLeft. When that runs out,
		// waitCheckAgain triggers a new check.
		openTimer.startCountSeconds(GameData.singleTon().bossCheckData.nextTimeLeft, 1000);
		// A null or empty killer name falls back to localized text.
		labelLastKillerName.text = string.IsNullOrEmpty(GameData.singleTon().bossCheckData.lastKillerName) ? Localization.instance.Get("Boss_NoKiller") : GameData.singleTon().bossCheckData.lastKillerName;
		labelLastKillerWinToken.text = string.Format(Localization.instance.Get("Boss_GetToken"), GameData.singleTon().bossCheckData.lastKillerWinToken.ToString());
	}

	private void showReady()
	{
		startPart.SetActive(false);
		readyPart.SetActive(true);
		fightPart.SetActive(false);
		rankButton.SetActive(true);
		rtRankButton.SetActive(false);

		// Ends the check polling because the boss is already active.
		StopCoroutine("autoRequestCheckBoss");
		labelBossName.text = string.Format(Localization.instance.Get("Boss_FightBoss"), GameData.singleTon().bossCheckData.bossName);
		bossGameLogic.initBoss(GameData.singleTon().bossCheckData.bossModelID);
	}

	private void showFightDetail()
	{
		startPart.SetActive(false);
		readyPart.SetActive(false);
		fightPart.SetActive(true);
		rankButton.SetActive(false);
		rtRankButton.SetActive(true);
		battleButton.SetActive(true);
		recoverPart.SetActive(false);

		BossFightDetailData tBossFight = GameData.singleTon().bossFightDetailData;
		spriteBossIcon.spriteName = NounMapper.getBossIconNameByID(tBossFight.bossDetail.modelID);
		labelBossInformation.text = "LV." + tBossFight.bossDetail.bossLevel + tBossFight.bossDetail.bossName;
		labelBossHP.text = string.Format(Localization.instance.Get("Boss_BossHP"), UsefulMath.countPercentFloat(tBossFight.bossDetail.currentHP, tBossFight.bossDetail.totalHP));
		// The bar animates over 0.3 s from its current value to currentHP / totalHP. For example,
		// 2500 of 10000 gives 0.25.
		sliderBossHPBar.GetComponent<SliderController>().slideTo((float)tBossFight.bossDetail.currentHP / (float)tBossFight.bossDetail.totalHP, 0.3f, sliderBossHPBar.sliderValue);

		labelRecoverCost.text = tBossFight.recoverDetail.goldCost.ToString();
		// The two words are mutually exclusive, chosen by whether recoverTime is positive.
		challengeWord.SetActive(tBossFight.recoverDetail.recoverTime <= 0);
		recoverWord.SetActive(tBossFight.recoverDetail.recoverTime > 0);

		labelInspireCost.text = tBossFight.inspireDetail.goldCost.ToString();
		labelInspireCost.transform.parent.gameObject.SetActive(!tBossFight.inspireDetail.isAvailable);
		inspireEffect.SetActive(tBossFight.inspireDetail.isAvailable);
		inspireButton.enabled = !tBossFight.inspireDetail.isAvailable;
		labelInspireEffect.gameObject.SetActive(tBossFight.inspireDetail.isAvailable);
		labelInspireEffect.text = string.Format(Localization.instance.Get("Boss_PowerAdd"), tBossFight.inspireDetail.effectPoint);

		// While the fight is live, random attacks start only if they are not already running. Each
		// refresh replays up to five damage entries from the latest data.
		if(tBossFight.isBossAlive && tBossFight.timeLeft > 0)
		{
			if(!bossGameLogic.isRandomAttacking)
			{
				bossGameLogic.startRandomAttack();
			}

			StartCoroutine("autoShowPlayerHurts");
		}
		else
		{		
			bossGameLogic.stopRandomAttack();		
			StopCoroutine("autoShowPlayerHurts");
		}

		// Restarted on every refresh so the countdown follows the server's timeLeft.
		lastTimeTimer.startCountSeconds(tBossFight.timeLeft, 1000);
		if(tBossFight.recoverDetail.recoverTime > 0)
		{
			recoverPart.SetActive(true);
			recoverTimer.startCountSeconds(tBossFight.recoverDetail.recoverTime, 1000);
		}

		// A fight ends on a dead boss or on time running out. Polling and live rank refresh stop,
		// and the result shows after 3 s. The kill animation plays only when the boss is actually
		// dead.
		if(!tBossFight.isBossAlive || tBossFight.timeLeft <= 0)
		{
			battleButton.SetActive(false);
			StopCoroutine("autoRefreshFightDetail");
			rtRankView.stopRefresh();
			StartCoroutine("delayShowResult");

			if(!tBossFight.isBossAlive)
			{
				bossGameLogic.killBoss();
			}
		}
	}

	private void showGame()
	{
		startPart.SetActive(false);
		readyPart.SetActive(false);
		fightPart.SetActive(true);
		rankButton.SetActive(false);
		rtRankButton.SetActive(true);
		battleButton.SetActive(false);
		recoverPart.SetActive(false);

		// Detail polling, the damage replay and random attacks all stop before startGame, so none
		// of them runs alongside the player's own game.
		StopCoroutine("autoRefreshFightDetail");
		StopCoroutine("autoShowPlayerHurts");
		bossGameLogic.stopRandomAttack();
		bossGameLogic.startGame();
	}

	private IEnumerator delayShowResult()
	{
		// After 3 s, the win sound plays, the boss model is removed and the start panel returns
		// with the rank popup open.
		yield return new WaitForSeconds(3f);
		GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Win);
		bossGameLogic.destroyBoss();
		showStart();
		openPlayerRank();
		rtRankView.gameObject.SetActive(false);
	}

	private void openPlayerRank()
	{
		PopViewManager.openView_BossPlayerRank();
	}

	private void openBossTokenShop()
	{
		PopViewManager.openView_BossTokenShopList();
	}

	private void openPlayerRTRank()
	{
		// Toggles the live rank panel on each press.
		rtRankView.gameObject.SetActive(!rtRankView.gameObject.activeInHierarchy);
	}

	private void backToMainScene()
	{
		GameData.singleTon().currentSceneMgr.loadScene("land_0");
	}
}
