/*
 * Shows the battle victory board in timed stages. show chooses which buttons appear from the
 * chapter, stage and player state, then starts the reveal. The title word comes first, then the
 * first-all-star sign, then the rewards, and, outside fight-through mode, each hero's result
 * panel. Fight-through shows food and money multiples. Other battles show level, prestige, gold or
 * contribution, and stars. Stars appear 0.1 s apart.
 */
using UnityEngine;
using System.Collections;

public class WinBoard : MonoBehaviour {

	public TweenColor backTweenColor;
	public GameObject rewardPart;
	public GameObject foodRewardPart;
	public GameObject normalRewardPart;
	public GameObject word;
	public GameObject firstAllStarSign;

	public UILabel newLevelLabel;
	public UILabel oldLevelLabel;
	public GameObject upgradePart;
	public UISlider prestigeBar;
	public UILabel prestigeLabel;

	public UISprite fortuneSign;
	public UILabel fortuneLabel;

	public UILabel foodLabel;
	public UILabel foodMultiple;
	public UILabel moneyLabel;
	public UILabel moneyMultiple;

	public GameObject[] stars;
	public GameObject[] foodStars;
	public PersonalResultInf[] personalInfs;

	public Transform closeBtnTrans;
	public Transform replayBtnTrans;

	public GameObject buttons;
	public GameObject upgradeButton;
	public GameObject keepGoingButton;
	public GameObject keepFightingButton;
	public GameObject exitButton;
	public GameObject goOnButton;
	public GameObject replayButton;

	private BattleResult battleResult;


	private float expBarValue;

	public void show( BattleResult pBR )
	{
		fitScreen ();
		battleResult = pBR;
		gameObject.SetActive( true );
		upgradeButton.SetActive( false );
		keepGoingButton.SetActive( false );
		keepFightingButton.SetActive( false );

		// In focus-chapter mode, keep-fighting appears when the next stage is already passed. On a
		// boss stage it appears only when there is no end conversation. On other stages, the
		// player advances to the next stage unless it is already passed or this is a replay.
		if ( GameData.singleTon ().focusChapter ) {
			bool realFight =false;
			bool noPass = false;
			if( PlayerStageData.isStagePassed(PlayerStageData.getNextStageID()) ){
				keepFightingButton.SetActive( true );
			}else{
				noPass = true;
			}
			if( PlayerStageData.isBossStage( GameData.singleTon().currentGame.gameChapterIndex,GameData.singleTon().currentGame.gameStageIndex ) ){
				if( !realFight && string.IsNullOrEmpty(GameData.singleTon().battleStageDetailData.endConversation) ){
					keepFightingButton.SetActive ( true );
				}
				else{
					keepFightingButton.SetActive ( false );
				}
			}
			else{
				if( !PlayerStageData.isStagePassed( PlayerStageData.getNextStageID() ) && !GameData.singleTon().isReplay ){
					PlayerStageData.toNextStage();
				}
				if(noPass){
					keepGoingButton.SetActive ( true );
				}
			}
		
		} else if (GuideMananger.Instance.isShowUpgradeLvTipView) {
		}

		exitButton.SetActive( false );
		goOnButton.SetActive( false );
		if ( GameData.singleTon().isFightingThrough )
		{
			goOnButton.SetActive( true );
		}else{
			exitButton.SetActive( true );
		}

		// Players below level 2 never get the keep-going or replay buttons.
		if(GameData.singleTon().playerData.playerLevel < 2)
		{
			keepGoingButton.SetActive ( false );
			replayButton.SetActive( false );
		}
		backTweenColor.Play( true );
		// The reveal starts 0.5 s after the background color tween begins.
		StartCoroutine( delayShow( 0.5f ) );
	}

	public void showButtons()
	{
		buttons.SetActive( true );
	}

	private void fitScreen()
	{
		float tRealWidth = UsefulMath.getRealWidth();
		closeBtnTrans.localPosition = new Vector3( tRealWidth * 0.5f - 60f, 0f, 0f );
		replayBtnTrans.localPosition = new Vector3( 60f - tRealWidth * 0.5f, 0f, 0f );
	}

	private IEnumerator delayShow( float pDelay )
	{
		yield return new WaitForSeconds( pDelay );
		word.SetActive( true );
		yield return new WaitForSeconds( 0.3f );

		//show first all star sign
		if( battleResult.isFirstAllStar )
		{
			firstAllStarSign.SetActive( true );
		}

		// Rewards fill in their own coroutine, so the personal panels start 0.3 s later without
		// waiting for the stars.
		StartCoroutine( fillRewards() );

		if( !GameData.singleTon().isFightingThrough )
		{
			yield return new WaitForSeconds( 0.3f );
			StartCoroutine( fillPersonalInfs() );
		}

	}

	private IEnumerator fillPersonalInfs()
	{
		int tHeroCount = battleResult.heros.Count;
		for( int i=0; i<personalInfs.Length; i++ )
		{
			if( i < tHeroCount )
			{
				CharacterResult tCR = battleResult.heros[ i ];
				personalInfs[ i ].gameObject.SetActive( true );
				personalInfs[ i ].init( tCR, battleResult.exp, true );
				// Waits 0.1 s only after even indices, so after the first panel they appear in
				// pairs: 1 with 2, 3 with 4.
				yield return new WaitForSeconds( ( i % 2 == 0 ) ? 0.1f : 0f );
			}else{
				personalInfs[ i ].gameObject.SetActive( false );
			}
		}

		yield return new WaitForSeconds( 0.3f );

		//player exp effect
		for( int i=0; i<tHeroCount; i++ )
		{
			personalInfs[ i ].playerExpEffect();
		}
	}

	private IEnumerator fillRewards()
	{
		rewardPart.SetActive( true );

		if( GameData.singleTon () .isFightingThrough )
		{
			foodRewardPart.SetActive( true );

			int tFinalFood = 0;
			int tMoneyMultiple = 0;
			foodLabel.text = "+" + battleResult.starLevel;

			// challengeType 0 shows X2 and 1 shows X3. The money multiple is stars times that
			// factor, so 3 stars in type 1 gives X9. Any other type leaves the multiple at 0.
			if( GameData.singleTon().challengeType == 0 )
			{
				tMoneyMultiple = battleResult.starLevel * 2;
				foodMultiple.text = "X2";
			}else if( GameData.singleTon().challengeType == 1 )
			{
				tMoneyMultiple = battleResult.starLevel * 3;
				foodMultiple.text = "X3";
			}
			
			moneyLabel.text = "+" + battleResult.gold;
			moneyMultiple.text = "X" + tMoneyMultiple;

			for( int i=0; i<foodStars.Length; i++)
			{
				if( i < battleResult.starLevel )
				{
					yield return new WaitForSeconds( 0.1f );
					foodStars[ i ].SetActive( true );
				}else{
					foodStars[ i ].SetActive( false );
				}
			}
		}else{
			normalRewardPart.SetActive( true );

			// While the level-up tip is pending, the old level is shown as the current level minus
			// one.
			if (GuideMananger.Instance.isShowUpgradeLvTipView) {
				oldLevelLabel.text = "LV." + (GameData.singleTon ().playerData.playerLevel - 1 );
				newLevelLabel.text = "LV." + GameData.singleTon ().playerData.playerLevel;
				upgradePart.SetActive (true);
			} else {
				oldLevelLabel.text = "LV." + GameData.singleTon ().playerData.playerLevel;
				upgradePart.SetActive (false);
			}

			// Target bar fill for the current level; for example, 50 of 200 exp gives 0.25.
			expBarValue = (float)GameData.singleTon ().playerData.currentExp / (float)PrestigePrototype.getPrestigeByLevel (GameData.singleTon ().playerData.playerLevel);

			prestigeLabel.GetComponent<NumberRoller>().rollNumber( 0, battleResult.prestige, 1f, 1 );
			playerExpEffect();

			if( !GameData.singleTon().isTreasureHunt )
			{
				// Arena battles show contribution with its icon; other battles show gold.
				fortuneSign.spriteName = GameData.singleTon().isInArena ? "button_jungong" : "button_yinbi";
				int tGoldValue = GameData.singleTon().isInArena ? battleResult.contribution : battleResult.gold;
				fortuneLabel.GetComponent<NumberRoller>().rollNumber( 0, tGoldValue, 1f, 1 );
			}else{
				fortuneSign.gameObject.SetActive( false );
				fortuneLabel.gameObject.SetActive( false );
			}

			for( int i=0; i<stars.Length; i++)
			{
				if( i < battleResult.starLevel )
				{
					yield return new WaitForSeconds( 0.1f );
					stars[ i ].SetActive( true );
				}else{
					stars[ i ].SetActive( false );
				}
			}
		}
	}

	private void playerExpEffect()
	{
		// On a level-up, the bar fills to full, the upgrade sound plays, and the bar then slides
		// to the new level's fraction; otherwise it slides straight there in 0.3 s.
		if (GuideMananger.Instance.isShowUpgradeLvTipView) {
			// Started by name, so this string must match the coroutine method's name.
			StartCoroutine ("upgradeEffect");
		} else {
			prestigeBar.GetComponent<SliderController> ().slideTo (expBarValue, 0.3f, 0f);
		}
	}

	private IEnumerator upgradeEffect()
	{
		prestigeBar.GetComponent<SliderController>().slideTo ( 1.0f, 0.3f, 0f);
		yield return new WaitForSeconds( 0.3f );
		GameData.singleTon().currentSoundMgr.playSystemSound ( SystemSoundType.System_SkillUpgrade );
		prestigeBar.GetComponent<SliderController>().slideTo ( expBarValue, 0.3f, 0f);
	}
}
