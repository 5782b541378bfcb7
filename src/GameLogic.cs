/*
 * Plays back a battle whose outcome is already held in GameData.battleStageDetailData: it spawns
 * both sides, walks the recorded rounds and actions in order, and ends on a win or loss scene.
 * Control passes through a chain of coroutines: openScene starts networkTurn, networkTurn starts
 * takeActions once per action and comes back for each new round, and a duel round goes to
 * runFinalCompete instead. Every path ends in finalScene and then waitShowResult. The shared
 * cursors roundIndex and actionIndex, together with currentRound, carry the playback position from
 * one coroutine to the next. After the result board, the upgrade, new-function and reward popups
 * follow one another through their close events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Start fetches CharacterManager and SkillManager from this same GameObject with GetComponent and
/// publishes them through GameData, so both components must sit beside this one.
/// </summary>
public class GameLogic : MonoBehaviour
{
	/// <summary>
	/// These five objects are switched as a group when an end conversation replaces the battle: the
	/// three gameplay ones are turned off and the two conversation ones turned on.
	/// </summary>
	public GameObject otherCameras;
	public GameObject gamePlayElements;
	public GameObject gamePlayUI;
	
	public GameObject conversationElements;
	public GameObject conversationUI;
	
	/// <summary>
	/// backToScene sets its actionAfterTalk to 0 and keepGoing sets it to 1 before showing the same
	/// end conversation.
	/// </summary>
	public ConversationCom conversationCom;
	
	/// <summary>
	/// Plain-text battle log: takeActions appends one line per action, and waitShowResult appends
	/// "over!" followed by resultStr.
	/// </summary>
	protected string battleStr = string.Empty;
	protected string resultStr = string.Empty;
	
	public GameUI gameUI;
	public GUILayer guiLayer;
	public CameraManager camMgr;
	
	public Transform mainCameraTrans;
	public Camera mainCam;
	public Camera specialCam;
	public GUITexture mask;
	public MaskFader mfader;
	/// <summary>
	/// Used in turn by runFinalCompete: enterCamera during the charge-up, heroCamera and
	/// enemyCamera for each side's run, and finalCamera, bound to mainCameraTrans, for the clash.
	/// </summary>
	public MovingCamera enterCamera;
	public MovingCamera heroCamera;
	public MovingCamera enemyCamera;
	public MovingCamera finalCamera;
	public Camera fixCam;
	public Camerist camerist;
	
	public BlurEffect camBlur;
	public ColorCorrectionCurves camColorEffect;
	
	public GameObject stateShowers;
	public GameObject effectContainer;
	public GameObject jumpTextContainer;
	
	/// <summary>
	/// The attribute hides only gameChapterIndex; gameStageIndex on the next line still appears in
	/// the Inspector.
	/// </summary>
	[HideInInspector]
	public int gameChapterIndex;
	/// <summary>
	/// Start overwrites both indexes from GameData, so values typed into the Inspector are replaced
	/// when play begins.
	/// </summary>
	public int gameStageIndex;
	protected int curStageID;
	/// <summary>
	/// Maps each character ID in the recorded result to its isDead value; finalScene reads it to
	/// hide characters whose value is 1.
	/// </summary>
	protected Dictionary<long,int> resultDic;
	
	protected BattleStageDetailData battleStageDetailData;
	/// <summary>
	/// The round now playing, set by networkTurn and read by takeActions and runFinalCompete.
	/// </summary>
	protected BattleRound currentRound;
	
	public Animation mainCamPushAni;
	public Animation mainCamShakeAni;

	public GameObject startBoard; 
	public TintColorFader numberPadFader;
	
	/// <summary>
	/// Slot positions indexed by a character's order; an order at or past the array length throws
	/// when that character is placed.
	/// </summary>
	public Transform[] heroTrans;
	public Transform[] enemyTrans;
	/// <summary>
	/// Positions each surviving character jumps to during the duel, indexed by the compacted order
	/// that networkTurn assigns.
	/// </summary>
	public Transform[] heroDuelTrans;
	public Transform[] enemyDuelTrans;
	
	
	/// <summary>
	/// Reference points for getVerticalPositionByTag and getHorizontalPositionByTag; tag 0 picks
	/// the hero side.
	/// </summary>
	public Transform pad;
	public Transform heroFront;
	public Transform heroCenter;
	public Transform heroBack;
	public Transform enemyFront;
	public Transform enemyCenter;
	public Transform enemyBack;
	
	/// <summary>
	/// roundIndex is the next round to start, because networkTurn increments it right after
	/// reading. actionIndex is the next action in currentRound and returns to 0 when that round's
	/// actions run out.
	/// </summary>
	protected int roundIndex=0;
	protected int actionIndex=0;
	
	/// <summary>
	/// Mirrors the PlayerPrefs key "GameSpeed": true is stored as 1 with a time scale of 2.2, false
	/// as 0 with 1.6.
	/// </summary>
	protected bool isFast=false;
	
	
	
	/// <summary>
	/// Even orders give front and odd orders give back, so orders 0, 2, 4 are front and 1, 3 are
	/// back. C#'s % keeps the sign, so -1 gives -1 and also falls to back.
	/// </summary>
	public AttackLocation getLocaltionByOrder(int pOrder){
	  if(pOrder%2==0){
	    return AttackLocation.front;
	  }else{
	    return AttackLocation.back;
	  }
	}
	
	/// <summary>
	/// Only z is changed, leaving x and y as passed in. Tag 0 takes heroCenter's z, tag 1 takes
	/// enemyCenter's z, and any other tag returns the position untouched.
	/// </summary>
	public Vector3 getVerticalPositionByTag(int pTag,Vector3 pTargetPos){
	  Vector3 targetPos=pTargetPos;
	  if(pTag==0){
  	    targetPos.z=heroCenter.position.z;
	  }else if(pTag==1){
	    targetPos.z=enemyCenter.position.z;
  	  }
	  return targetPos;
	}

	/// <summary>
	/// Any tag other than 0 picks the enemy side. pAL must be front, center or back; any other
	/// value leaves tT null and the final line throws.
	/// </summary>
	public Vector3 getHorizontalPositionByTag(int pTag, AttackLocation pAL)
	{
		Transform tT = null;
		if (pAL == AttackLocation.front)
		{
			if (pTag == 0)
			{
				tT = heroFront;
			}else{
				tT = enemyFront;
			}

		}else if (pAL == AttackLocation.center)
		{
			if (pTag == 0)
			{
				tT = heroCenter;
			}else{
				tT = enemyCenter;
			}

		}else if (pAL == AttackLocation.back)
		{
			
			if (pTag == 0)
			{
				tT = heroBack;
			}else{
				tT = enemyBack;
			}
		}
		return tT.position;
	}
	
	private void Start()
	{
        // Registers this battle and its helpers in the shared GameData singleton first, because
        // initScene and the coroutines below reach the character and skill managers through
        // GameData.
        GameData.singleTon().isInGame = true;
		GameData.singleTon().currentGame = this;
		GameData.singleTon().currentCharacterMgr = this.GetComponent<CharacterManager>();
		GameData.singleTon().currentSkillMgr = this.GetComponent<SkillManager>();
		GameData.singleTon().stateShowerBox = this.stateShowers;
		GameData.singleTon().effectBox = this.effectContainer;
		GameData.singleTon().jumpTextBox = this.jumpTextContainer;
		
	    gameChapterIndex = GameData.singleTon().curChapter;
        //battle use jingying's stageindex
        if (PrototypeParser.isJingYing) {
            gameStageIndex = GameData.singleTon().curStage_JingYing;
	    }else{
            gameStageIndex = GameData.singleTon().curStage;
        }


        curStageID = StagePrototype.getCurStageId();

	    battleStageDetailData = GameData.singleTon().battleStageDetailData;
        // Arena battles play Battle2, focus-chapter and treasure-hunt battles play Battle1, and
        // any other mode starts no music here.
        if (GameData.singleTon().isInArena) {
            GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle2);
        }
        else if (GameData.singleTon().focusChapter || GameData.singleTon().isTreasureHunt) {
            GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle1);
        }
        // initScene spawns the characters and starts openScene. The camera and speed setup below
        // still runs in this same frame, because the coroutine only resumes after its first wait.
        initScene();

		GuideMananger.Instance.ActionTarget = gameObject;
        int numberChoosed;
        // The camera framing follows the larger side: 3 heroes against 5 enemies gives
        // numberChoosed = 5.
        int heroNumber = this.battleStageDetailData.heros.Count;
        int enemyNumber = this.battleStageDetailData.enemys.Count;
        if (heroNumber > enemyNumber)
        {
            numberChoosed = heroNumber;
        }
        else
        {
            numberChoosed = enemyNumber;
        }
        this.camMgr.setTargetPositionByNumber(numberChoosed);
        
        gameUI.speedButtons.SetActive(true);
		gameUI.speed1.SetActive(false);
		gameUI.speed2.SetActive(false);
    
        // Both speed icons were just hidden, so exactly one is shown here. A stored 0 (also the
        // default) means normal speed at 1.6, and anything else means fast at 2.2.
        if(PlayerPrefs.GetInt("GameSpeed",0)==0)
        {
			gameUI.speed1.SetActive(true);
			isFast = false;
			Time.timeScale = 1.6f;
        }else
        {
			gameUI.speed2.SetActive(true);
			isFast = true;
         	Time.timeScale = 2.2f;   
        }
	}

	
	/// <summary>
	/// Marks the replay so that skip later bypasses its stage-passed and level checks. It then
	/// reloads the stage scene, or, during a fight-through run, asks the fight-through manager to
	/// show the battle again.
	/// </summary>
	private void replay()
	{
        GameData.singleTon().isReplay = true;
        if (!GameData.singleTon().isFightingThrough)
        {
            GameData.singleTon().currentSceneMgr.loadScene(GameData.singleTon().curStageName);
        }
        else
        {
            GameData.singleTon().fightThroughMgr.showBattle();
        }
	}

	/// <summary>
	/// With no end conversation the player leaves at once, to the "land_0" scene or back to the
	/// fight-through screen. Otherwise the battle view is hidden and the conversation plays, with
	/// actionAfterTalk 0 passed to the conversation component.
	/// </summary>
	private void backToScene()
	{
        conversationCom.actionAfterTalk = 0;
        if (this.battleStageDetailData.endConversation == null || this.battleStageDetailData.endConversation.Length == 0)
        {
            if (!GameData.singleTon().isFightingThrough)
            {
                GameData.singleTon().currentSceneMgr.loadScene("land_0");
            }
            else
            {
                GameData.singleTon().fightThroughMgr.showRushing();
            }
        }
        else
        {
        	this.gamePlayElements.SetActive(false);
        	this.otherCameras.SetActive(false);
        	this.gamePlayUI.SetActive(false);
        	this.conversationElements.SetActive(true);
            this.conversationUI.SetActive(true);
        	conversationCom.showConversation(this.battleStageDetailData.endConversation, true);
        }
	}
	
	/// <summary>
	/// Same split as backToScene, but with no end conversation it shows the waiting popup and
	/// requests the next battle data for the current stage ID. actionAfterTalk is set to 1.
	/// </summary>
	private void keepGoing()
	{
        conversationCom.actionAfterTalk = 1;
		if (this.battleStageDetailData.endConversation == null || this.battleStageDetailData.endConversation.Length == 0){
		    PopViewManager.showWaiting(true);
            GameData.singleTon().isReplay=false;
            BattleDataRequester.requestBattleStageData(StagePrototype.getCurStageId());
		}else{
        	this.gamePlayElements.SetActive(false);
        	this.otherCameras.SetActive(false);
        	this.gamePlayUI.SetActive(false);
        	this.conversationElements.SetActive(true);
            this.conversationUI.SetActive(true);
        	conversationCom.showConversation(this.battleStageDetailData.endConversation, true);
		}
	}
	/// <summary>
	/// Unlike keepGoing, this never shows an end conversation and requests data for curStageID,
	/// which was read in Start rather than looked up again.
	/// </summary>
	private void keepFighting()
	{
        PopViewManager.showWaiting(true);
        GameData.singleTon().isReplay=false;
       
        BattleDataRequester.requestBattleStageData(curStageID);
	}

	/// <summary>
	/// Flips between the two speeds and saves the choice, so the next battle's Start restores it.
	/// Only the icon for the new speed stays visible.
	/// </summary>
	private void changeSpeed()
	{
	    isFast = !isFast;
		gameUI.speed1.SetActive(false);
		gameUI.speed2.SetActive(false);
        if (isFast)
        {
			gameUI.speed2.SetActive(true);
            Time.timeScale = 2.2f;
            PlayerPrefs.SetInt("GameSpeed",1);
        }
        else
        {
			gameUI.speed1.SetActive(true);
            Time.timeScale = 1.6f;
            PlayerPrefs.SetInt("GameSpeed",0);
        }
    
	}
	
	/// <summary>
	/// Outside a replay, a focus-chapter stage must already be passed, and the player needs level
	/// 10 or VIP 3. For example, level 8 with VIP 3 may skip, but level 8 with VIP 2 gets the
	/// "Skip_LevelNotReached" error.
	/// </summary>
	private void skip(){
	    if (!GameData.singleTon().isReplay)	{
		    if (GameData.singleTon().focusChapter && !GameData.singleTon().isCurStagePassed){
                PopViewManager.showError(true, Localization.instance.Get("Skip_NotPassed"), false, false);
                return;
            }
           if (GameData.singleTon().playerData.playerLevel < 10 && GameData.singleTon().playerData.vipLevel < 3){
                PopViewManager.showError(true, Localization.instance.Get("Skip_LevelNotReached"), false, false);
                return;
            }
        }

		// The push and shake animations are stopped and their transforms zeroed, so the ending
		// scene starts from an unshifted camera.
		mainCamPushAni.enabled = false;
		mainCamPushAni.transform.localPosition = Vector3.zero;
		mainCamShakeAni.enabled = false;
		mainCamShakeAni.transform.localPosition = Vector3.zero;

	    // A zero delay jumps straight to the ending. finalScene then stops the round coroutines
	    // that are still running.
	    StartCoroutine(finalScene(0f));
	}
	
	private void initScene()
	{
        // Multi-touch stays on for the whole battle and is turned off again in waitShowResult.
        Input.multiTouchEnabled = true;
	    
	    // Heroes and enemies are placed at the slot matching their recorded order. Heroes pass 1,
	    // 1 to createCharacter and enemies pass -1, 0.
	    foreach(BattleCharacter tHero in this.battleStageDetailData.heros)
		{
			Vector3 tPosition = heroTrans[tHero.order].position;
            GameData.singleTon().currentCharacterMgr.createCharacter(tPosition, 1, 1, tHero, true);
		}
		foreach(BattleCharacter tEnemy in this.battleStageDetailData.enemys)
		{
			Vector3 tPosition = enemyTrans[tEnemy.order].position;
            GameData.singleTon().currentCharacterMgr.createCharacter(tPosition, -1, 0, tEnemy, true);
		}
		
		// If an ID appears more than once in the hero and enemy results, the later entry wins.
		// finalScene later reads this map by indexer, so every spawned character's ID must appear
		// here.
		resultDic=new Dictionary<long, int>();
		foreach(CharacterResult tCR in battleStageDetailData.result.heros){
		  resultDic[tCR.characterID]=tCR.isDead;
		}
		foreach(CharacterResult tCR in battleStageDetailData.result.enemys){
		  resultDic[tCR.characterID]=tCR.isDead;
		}
	    gameUI.initGameUI();
        // Skip stays hidden until openScene enables it two seconds after combat begins.
        gameUI.skipButton.SetActive(false);
	    StartCoroutine(openScene());
	}
	
	/// <summary>
	/// Intro timeline in scaled seconds: the pad blinks at 0, the start board appears at 1, the
	/// camera shakes at 1.3, and lay-down starts with the first round at 3.3. Skip appears and
	/// player stage data is requested at 5.3, and the camera comes under control at 6.3. At time
	/// scale 1.6 each wait is shorter in real time.
	/// </summary>
	IEnumerator openScene()
	{
		numberPadFader.blink(2f);
		
		yield return new WaitForSeconds(1f);
        startBoard.SetActive(true);
        
		yield return new WaitForSeconds(0.3f);
        mainCamShakeAni.Play("camera_shak_animation");
		
		yield return new WaitForSeconds(2f);
        camMgr.startLayDown(1.5f);
		
        // Started without waiting, so the intro's remaining steps run alongside the first round.
        StartCoroutine(networkTurn(0f));
	
        
        yield return new WaitForSeconds(2f);
        
        gameUI.skipButton.SetActive(true);
          
      	PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerStageData);  
      	
        yield return new WaitForSeconds(1f);
        camMgr.underControl=true;
	}
	
	/// <summary>
	/// Reads the round at roundIndex and then advances the cursor, so setRound gets the zero-based
	/// index. roundFlag 0 plays the recorded actions, 1 starts the duel, and any other flag starts
	/// no further coroutine.
	/// </summary>
	protected IEnumerator networkTurn(float delay)
	{
	    yield return new WaitForSeconds(delay);
	    currentRound = this.battleStageDetailData.rounds[this.roundIndex];
        gameUI.setRound(roundIndex);
	    roundIndex++;
	    
	    if (currentRound.roundFlag == 0)
        {
            Debugger.print("normal round!!!!!!!!!!!");
	    
            // roundIndex has already been incremented, so this is true from the second round
            // onward. Those rounds re-seat every listed character at the slot for its new order,
            // and the first round keeps the positions from initScene.
            if (roundIndex>1)
            {
				gameUI.roundLabelTween.enabled = true;
				gameUI.roundLabelTween.Play(true);
            	List<CharacterOrder> heroOrders = currentRound.heroOrders;
    		    List<CharacterOrder> enemyOrders = currentRound.enemyOrders;
    		    
    		    foreach(CharacterOrder tOrder in heroOrders)
    		    {
    		        HeroBehavior tHeroBehavior = GameData.singleTon().currentCharacterMgr.getCharacter(tOrder.characterID);
    		        tHeroBehavior.order = tOrder.order;
    		        tHeroBehavior.resetPosition(heroTrans[tOrder.order].position);
    		    }    
    		    
    		    foreach(CharacterOrder tOrder in enemyOrders)
    		    {
    		        HeroBehavior tHeroBehavior = GameData.singleTon().currentCharacterMgr.getCharacter(tOrder.characterID);
    		        tHeroBehavior.order = tOrder.order;
    		        tHeroBehavior.resetPosition(enemyTrans[tOrder.order].position);
    		    }
                numberPadFader.blink(1.5f);
                GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Transition);
            }
            
            StartCoroutine(takeActions(2f));
        }
        else if (currentRound.roundFlag == 1)
        {
            Debugger.print("duel round!!!!!!!!!!!");
            // Living characters are packed into slots 0, 1, 2 in manager order. Heroes alive at
            // orders 0, 2 and 4 become orders 0, 1 and 2, which also index heroDuelTrans in
            // runFinalCompete.
            int i=0;
            int j=0;
            foreach(HeroBehavior tHero in GameData.singleTon().currentCharacterMgr.getHeroCharacters())
            {
                if(!tHero.isDead)
                {
                    tHero.order = i;
                	tHero.resetPosition(heroTrans[i].position);
                    i++;
                }
            }
            
            foreach(HeroBehavior tHero in GameData.singleTon().currentCharacterMgr.getEnemyCharacters())
            {
                if(!tHero.isDead)
                {
                    tHero.order = j;
                	tHero.resetPosition(enemyTrans[j].position);
                    j++;
                }
            }   
            
            GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Transition);
            
            StartCoroutine(runFinalCompete(2f));
        }
  
	}


	
	/// <summary>
	/// Plays one action per call and schedules the next one. Each normal round needs at least one
	/// action, since actions[actionIndex] is read before any count check.
	/// </summary>
	protected virtual IEnumerator takeActions(float pDelayTime)
	{
		yield return new WaitForSeconds(pDelayTime);
		BattleAction action = currentRound.actions[actionIndex];
		
		HeroBehavior ta = GameData.singleTon().currentCharacterMgr.getCharacter(action.attackerID);
		HeroBehavior tb = GameData.singleTon().currentCharacterMgr.getCharacter(action.suffererID);
		string tA = ta.characterID.ToString();
		string tB = tb.characterID.ToString();
		
        // ta and tb are looked up only to add a line such as "12 attacked 34" to battleStr.
        battleStr += tA + " attacked " + tB + "\n";
		
		actionIndex++;
		
		
		HeroBehavior currentAttacker = GameData.singleTon().currentCharacterMgr.getCharacter(action.attackerID);
		// The attacker is told who acts next, or 0 after the round's last action; the index was
		// already advanced, so actions[actionIndex] is the following action.
		currentAttacker.nextAttackerID=0;
		
		if(actionIndex<currentRound.actions.Count){
		  BattleAction nbAct=currentRound.actions[actionIndex];
		  currentAttacker.nextAttackerID=nbAct.attackerID;
		}
		
		// The attacker's own action returns its duration, and the chain waits that long before the
		// next step.
		float actionTime=currentAttacker.action(action);
		yield return new WaitForSeconds(actionTime);
        
        

		// When the round is done, the cursor resets, and the battle either ends after 2 seconds
		// once every round has played or starts the next round after 1.5 seconds. Otherwise the
		// next action starts with no delay.
		if (actionIndex >= currentRound.actions.Count)
		{   
		    actionIndex = 0;
		    
		    if (roundIndex >= battleStageDetailData.rounds.Count)
		    {
				StartCoroutine(finalScene(2f));
		    }
		    else
		    {
				StartCoroutine(networkTurn(1.5f));
		    }
		}else
		{
			StartCoroutine(takeActions(0f));
		}
	
	}
	
	 
	/// <summary>
	/// Scripted duel that ends the battle. It charges up, shows each side running on its own
	/// camera, shows the clash with share bars based on total HP and MP, then removes the duel's
	/// dead and hands over to finalScene. Speed and skip buttons are hidden and time is fixed at
	/// 1.2, so this sequence cannot be skipped or sped up.
	/// </summary>
	protected virtual IEnumerator runFinalCompete(float pDelayTime)
	{
        Time.timeScale = 1.2f;
        
        gameUI.skipButton.SetActive(false);
        gameUI.speedButtons.SetActive(false);
        gameUI.informationPart.SetActive(false);
        camMgr.underControl=false;
        enterCamera.changeDepth(2, true);
        enterCamera.camera.fieldOfView = mainCam.fieldOfView;
        enterCamera.transform.position = mainCameraTrans.position;
        enterCamera.transform.rotation = mainCameraTrans.rotation;
        // The mask fades in over pDelayTime minus one second; runFinalCompete is started with 2,
        // so the fade lasts 1 second.
        mfader.startFade(pDelayTime-1f,0f, 1f);
        
        
        GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Charge);
        
        // Only living characters take part: their state display is hidden, they show their charge
        // effect, and they move to layer 9.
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
        
        // The main camera is turned off while the side cameras run. It is turned back on just
        // before finalCamera takes over.
        enterCamera.changeDepth(-2, false);
        mainCam.enabled = false;
        heroCamera.changeDepth(2, true);
        heroCamera.startWithSpeed(15f);
        
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getHeroCharacters())
        {
            if (!tHBN.isDead)
            {
                // Each living hero runs 30 units along its facing at speed 15 with a doubled run
                // animation. Enemies later do the same with a 2.5 run speed.
                Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 30f;
                tHBN.aniCom[tHBN.runAnimation].speed = 2f;
                tHBN.changeLayerTo(11);
                tHBN.moveTo(targetPosition,targetPosition, 15f);
            }
        }
        
        yield return new WaitForSeconds(2.1f);
        heroCamera.changeDepth(-2, false);
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getHeroCharacters())
        {
            if(!tHBN.isDead)
            {
                tHBN.changeLayerTo(9);
                // After running off-screen, heroes are teleported to their duel slots by the
                // compacted order from networkTurn.
                tHBN.transform.position = heroDuelTrans[tHBN.order].position;
                         
            }
        }

        enemyCamera.changeDepth(2, true);
        enemyCamera.startWithSpeed(15f);
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getEnemyCharacters())
        {
            if (!tHBN.isDead)
            {
                Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 30f;
                tHBN.aniCom[tHBN.runAnimation].speed = 2.5f;
                tHBN.changeLayerTo(12);
                tHBN.moveTo(targetPosition,targetPosition, 15f);
            }
        }
        yield return new WaitForSeconds(2.1f);
        enemyCamera.changeDepth(-2, false);
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getEnemyCharacters())
        {
            if(!tHBN.isDead)
            {
                tHBN.changeLayerTo(9);
                tHBN.transform.position = enemyDuelTrans[tHBN.order].position;
            }
        }
            
        mainCam.enabled = true;
        
        finalCamera.changeDepth(2, true);
        mainCam.fieldOfView = finalCamera.camera.fieldOfView;
        
        finalCamera.bindCamera(mainCameraTrans);
        finalCamera.startWithSpeed(16f);
        
        // The mask is set to half opacity and faded to clear over 2 seconds while everyone closes
        // in by 28 units.
        mask.color=new Color(mask.color.r,mask.color.g,mask.color.b,0.5f);
        mfader.startFade(2f,0.5f, 0f);
        
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getAllCharacters())
        {
            if(!tHBN.isDead)
            {                
                Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 28f;
                tHBN.moveTo(targetPosition,targetPosition, 14f);
                tHBN.changeLayerTo(15);
            }
        }
        
        yield return new WaitForSeconds(2.1f);
        gameUI.bars.SetActive(true);
        gameUI.informationPart.SetActive(true);
        gameUI.hideHPBars();
        
        FinalRound tDule = currentRound.duel;        
        // The hero bar takes the hero side's share of all HP plus MP. For example, hero HP 300 and
        // MP 100 against enemy HP 500 and MP 100 gives 400 / 1000 = 0.4, and the enemy bar gets
        // 0.6. If all four totals are 0 the division is 0/0 in floats and yields NaN.
        int totalHP = tDule.heroTotalHP + tDule.enemyTotalHP;        
        int totalMP = tDule.heroTotalMP + tDule.enemyTotalMP;
        float heroPercent = (float)(tDule.heroTotalHP + tDule.heroTotalMP) / (totalHP + totalMP);
        float enemyPercent = 1-heroPercent;
        gameUI.heroBar.slideTo(heroPercent,3f,0f);
        gameUI.enemyBar.slideTo(enemyPercent,3f,0f);
        
        camBlur.enabled = true;
        UnityEngine.Object tExplosionO = UnityEngine.Resources.Load("smallExplosion");
        GameObject.Instantiate(tExplosionO, new Vector3(-6, 3, 0f), Quaternion.identity);
        
        GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Fight);
        
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getAllCharacters())
        {
            if(!tHBN.isDead)
            {
                // A 3-unit move with the run animation at 0.1 speed gives the slow-motion clash
                // held for the next 3 seconds.
                Vector3 targetPosition = tHBN.transform.position + tHBN.transform.forward.normalized * 3f;
                tHBN.aniCom[tHBN.runAnimation].speed = 0.1f;
                tHBN.moveTo(targetPosition,targetPosition, 1f);
            }
        }
        
        yield return new WaitForSeconds(3f);
        finalCamera.changeDepth(-2, false);
        finalCamera.bindCamera(null);
        
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getAllCharacters())
        {
            tHBN.changeLayerTo(9);
        }
        GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Bump);
        UnityEngine.Object aExplosionO = UnityEngine.Resources.Load("Explosion");
        GameObject.Instantiate(aExplosionO, new Vector3(-6, 2, 0f), Quaternion.identity);
        
        // The bars then snap from their current values to the recorded result within 0.3 seconds:
        // 1 and 0 for a win, 0 and 1 otherwise.
        if (battleStageDetailData.isVictory == 1)
        {
            gameUI.heroBar.slideTo(1,0.3f,gameUI.heroBar.GetComponent<UISlider>().sliderValue);
            gameUI.enemyBar.slideTo(0,0.3f,gameUI.enemyBar.GetComponent<UISlider>().sliderValue);
        }
        else
        {
            gameUI.heroBar.slideTo(0,0.3f,gameUI.heroBar.GetComponent<UISlider>().sliderValue);
            gameUI.enemyBar.slideTo(1,0.3f,gameUI.enemyBar.GetComponent<UISlider>().sliderValue);
        }
        yield return new WaitForSeconds(0.2f);
        camBlur.enabled = false;
    
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getAllCharacters())
        {          
            tHBN.playAnimation(tHBN.stayAniamtion, false);
        }
        
        // Only characters not yet dead are knocked back. Each is thrown 20 units behind its facing
        // and a random 3 to 19 units up, since the int Range excludes 20. iTween then calls
        // delayDisappear on it when the one-second move ends.
        foreach(long id in currentRound.duel.deadIDs)
        {
          HeroBehavior tHBN = GameData.singleTon().currentCharacterMgr.getCharacter(id);
          if (!tHBN.isDead)
          {
                tHBN.isDead=true;
              tHBN.playAnimation(tHBN.dieAnimation, false);
              float randomY = UnityEngine.Random.Range(3, 20);
              Vector3 flyPos = tHBN.transform.position - 20 * tHBN.transform.forward.normalized + Vector3.up * randomY ;
              iTween.MoveTo(tHBN.gameObject, iTween.Hash("position", flyPos, "time", 1f, "easetype", iTween.EaseType.linear,"oncomplete","delayDisappear"));
            }
        }
        
        StartCoroutine(finalScene(1f));
	}
	
	/// <summary>
	/// Shared ending for the last round, the duel and skip. After the delay it restores normal
	/// time, stops this component's other coroutines, seats the winners, plays the win or loss
	/// camera and sound, and starts waitShowResult.
	/// </summary>
	protected virtual IEnumerator finalScene(float pDelay)
	{
        gameUI.skipButton.SetActive(false);
		 yield return new WaitForSeconds(pDelay);
        
        mainCamPushAni.transform.localPosition = Vector3.zero;
        
        Time.timeScale = 1;

        // Music stops for every normal battle, but during a fight-through run it keeps playing
        // after a win.
        if (!GameData.singleTon().isFightingThrough)
        {
            GameData.singleTon().currentSoundMgr.stopBackgroundMusic();
        }
        else if (battleStageDetailData.isVictory == 0)
        {
            GameData.singleTon().currentSoundMgr.stopBackgroundMusic();
        }

        gameUI.informationPart.SetActive(false);
        gameUI.bars.SetActive(false);
        
        camMgr.underControl=false;
        gameUI.speedButtons.SetActive(false);
        
        guiLayer.enabled = false;
        
        // i counts characters already seated. Once the first living character is placed, i becomes
        // 1, and every later character is hidden. Characters marked dead in resultDic are hidden
        // without advancing i.
        int i = 0;
        mainCam.enabled = true;
        specialCam.enabled = false;
        StopAllCoroutines();
        
        foreach(HeroBehavior tHBN in  GameData.singleTon().currentCharacterMgr.getAllCharacters())
        {
            tHBN.stopEverything();
            if (i > 0)
            {
                tHBN.showUp(false);
                continue;
            }
            
            tHBN.aniCom[tHBN.victoryAnimation].wrapMode = WrapMode.Loop;
            tHBN.aniCom.Play(tHBN.victoryAnimation);

            if(resultDic[tHBN.characterID] == 1)
            {
                tHBN.showUp(false);
                continue;
            }if (battleStageDetailData.isVictory == 1)
            {
                // The survivor is placed in the first hero slot after a win and the first enemy
                // slot otherwise, then turned along its toward direction.
                tHBN.transform.position = heroTrans[i].position;
            }
            else
            {
                tHBN.transform.position = enemyTrans[i].position;
            }
            tHBN.transform.LookAt(tHBN.transform.position + tHBN.toward * Vector3.forward);
            i++;
            
        }
        
        stateShowers.SetActive(false);
        effectContainer.SetActive(false);
        jumpTextContainer.SetActive(false);
        
        GameData.singleTon().currentSkillMgr.enableSkillNameCamera(false);
		mainCam.fieldOfView = 60f;
		fixCam.fieldOfView = mainCam.fieldOfView;
        // A loss plays the enemy-win camera animation and drains colour with saturation 0. A win
        // plays the hero-win animation with full saturation. Any other isVictory value leaves both
        // unchanged.
        if (battleStageDetailData.isVictory == 0)
        {
            GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Lose);
            mainCameraTrans.animation.Play("EnemyWinCamAni");
            camColorEffect.saturation = 0f;
        }
        else if (battleStageDetailData.isVictory == 1)
        {
            GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Win);
            mainCameraTrans.animation.Play("HeroWinCamAni");
            camColorEffect.saturation = 1f;
        }
        foreach(HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
        {
		  if (!tHBN.isDead && tHBN.gameObject.activeInHierarchy)
		  {			
		    tHBN.fixOutline(true);
		}
		}
	
        StartCoroutine(waitShowResult());
	
	}
	/// <summary>
	/// Lets the visible survivors play their victory, then shows the win or fail board. It waits so
	/// the board can finish, clears the in-battle flags, and starts the popup chain with
	/// showUpgrade.
	/// </summary>
	private IEnumerator waitShowResult()
	{
       yield return new WaitForSeconds(1.2f);
       foreach (HeroBehavior tHBN in GameData.singleTon().currentCharacterMgr.getAllCharacters())
       {
           if (!tHBN.isDead && tHBN.gameObject.activeInHierarchy)
           {
               tHBN.victory();
           }
       }
       yield return new WaitForSeconds(0.3f);
       
       yield return new WaitForSeconds(0f);
         
        battleStr+="over!";
        if(battleStageDetailData.isVictory == 1){
           gameUI.winBoard.show(battleStageDetailData.result);
        }else{
           gameUI.faiBoard.show(battleStageDetailData.result);
		   if(GameData.singleTon().isFightingThrough) {
			   // A lost fight-through battle is recorded in GameData.fightLost.
			   GameData.singleTon().fightLost = true;
		   }
        }
        battleStr+=resultStr;
		if(!GameData.singleTon().isFightingThrough && battleStageDetailData.isVictory == 1){
			// A normal win waits longer as the hero list grows. With 5 heroes, (5 - 1) / 2 is 2 by
			// integer division, plus 1 gives 3, times 0.4 gives 1.2, so the wait is 3.7 seconds.
			// Every other case waits 1 second.
			yield return new WaitForSeconds(2.5f + ((float)((battleStageDetailData.result.heros.Count - 1)/2 + 1) * 0.4f));
		}else{
			yield return new WaitForSeconds(1f);
		}
		
        GameData.singleTon().isReplay=false;
        Input.multiTouchEnabled = false;
        GameData.singleTon().isInGame = false;
		
            showUpgrade();
	}

    /// <summary>
    /// If the guide manager flags a level-up tip, the tip is shown and showNewFunction runs when it
    /// closes; otherwise showNewFunction runs at once.
    /// </summary>
    private void showUpgrade()
    {
        Debugger.print("show Upgrade!!!!!");
        UpgradeLevelData d = GameData.singleTon().upgradeLevelData;
        if (GuideMananger.Instance.isShowUpgradeLvTipView) {
            Debugger.print("before reward show Upgrade!!!!!");
            UpgradeTipView view = PopViewManager.showUpgradeLevelTip(d.Level, d.hero, d.gold, d.silver);
            view.closeEvent += showNewFunction;
        }
        else {
            showNewFunction();
        }
        return;
    }

    /// <summary>
    /// With no new function to show, rewards follow immediately. Otherwise its go button empties
    /// the reward list and its close event moves on to showReward.
    /// </summary>
    private void showNewFunction() {
        Debugger.print("show NewFunction!!!!!");
        NewFunctionTipView view = GuideMananger.Instance.ShowCurrentFunction();
        if (view == null) {
            showReward();
            return;
        }
        view.goEvent += clearReward;
        view.closeEvent += showReward;
    }
    
    /// <summary>
    /// Once the list is empty, any following showReward skips the popups and goes straight to the
    /// board buttons.
    /// </summary>
    private void clearReward() {
        GameData.singleTon().battleRewards.Clear();
    }

    /// <summary>
    /// Called again after each reward popup closes, so it works through battleRewards one entry per
    /// call. An empty list ends the chain: it offers a reconnect if the connection broke, shows the
    /// board buttons, and, after a fight-through win, returns automatically.
    /// </summary>
    private void showReward() {

        if (GuideMananger.Instance.Enabled) {
            GuideMananger.Instance.ShowGuide();
        }

        if (GameData.singleTon().battleRewards.Count <= 0) {
            if (GameData.singleTon().isConnectionBroken) {
                GameData.singleTon().showReconnect();
            }
            if (battleStageDetailData.isVictory == 1) {
                gameUI.winBoard.showButtons();
            }
            else {
                gameUI.faiBoard.showButtons();
            }
            if (GuideMananger.Instance.Enabled) {
                GuideMananger.Instance.ActionTarget = gameObject;
            }
            if (battleStageDetailData.isVictory == 1 && GameData.singleTon().isFightingThrough) {
                // Started by name, so it could also be stopped by name. The win board's buttons
                // are already shown during the 2-second wait.
                StartCoroutine("autoBack");
            }
            return;
        }

        // The first entry is removed before it is shown. An ObtainItemMessage passes showReward as
        // its callback, which continues the loop. An entry of any other type is removed and no
        // further call follows.
        object data = GameData.singleTon().battleRewards[0];
        GameData.singleTon().battleRewards.RemoveAt(0);
        if (data is ObtainItemMessage) {
            ObtainItemMessage.showObtainItem((ObtainItemMessage)data, new EventWithNoArgs(showReward));
        }
    }

    /// <summary>
    /// Returns to the map or the next conversation 2 scaled seconds after the reward chain ends.
    /// Time scale was reset to 1 in finalScene.
    /// </summary>
    private IEnumerator autoBack() {
        yield return new WaitForSeconds(2f);
        backToScene();
    }
    
	/// <summary>
	/// Public triggers for the camera push and shake clips. skip and finalScene stop these
	/// animations and reset their local positions to zero.
	/// </summary>
	public void pushCamera() {
		mainCamPushAni.Play("camera_push");
	}
	public void pullCamera() {
		mainCamPushAni.Play("camera_push_rest");
	}
	public void shortShake() {
		mainCamShakeAni.Play("short");
	}
	public void longShake() {
		mainCamShakeAni.Play("length");
	}
}
