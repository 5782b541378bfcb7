/*
 * Drives one battle character: it sets up the character's renderers and animations, then plays
 * moves, hits, misses, death and victory as the battle calls in. The parameterless init() must run
 * first, because it fills aniCom and the renderer lists. The battle overload of init() then stores
 * the home position, facing and stats, makes a floating state bar and shows the buff effects. Most
 * timed steps run as coroutines, and they hand control back to the idle pose through rest() or
 * recover(). stopEverything() stops all of them at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroBehavior : MonoBehaviour
{
	public CharacterSoundType characterSound;
	public WeaponSoundType weaponSound;

	public DropBlood dbCom;
	
	public string runAnimation;
	public string attackAnimation;
	public string stayAniamtion;
	public string beatenAnimation;
	public string victoryAnimation;
	public string skillAnimation;
	public string dieAnimation;
    public string dodgeAnimation;

	public float skillTime;//Weapon shows Time

	[HideInInspector]
	public int characterTag;
	[HideInInspector]
	public long characterID;
	[HideInInspector]
	public string characterName;
	[HideInInspector]
	public int heroID;
	[HideInInspector]
	public int modelID;
	[HideInInspector]
	public string iconName;
	[HideInInspector]
	public int toward;
	[HideInInspector]
	public int formationOrder;
    [HideInInspector]
    public int order;
	[HideInInspector]
	public Animation aniCom;
	[HideInInspector]
	public float currentHp;
	[HideInInspector]
	public float totalHp;
	[HideInInspector]
	public Vector3 originalPos;
	//此次攻击的目标id
	[HideInInspector]
	public long targetID;
	//此次攻击检索的被攻击对象
	[HideInInspector]
	public List<BattleSufferer> sufferers;
	//防守方等级下一个攻击者的ID
	[HideInInspector]
	public long nextAttackerID;
	private CharacterStateShower stateShower;

	public bool isDead = false;

	/**
	 * 属性信息的指针.战斗结束后要用
	 */
	private BattleCharacter characterInf;

	//描边的renderers
	List<Renderer> toonRenderers = new List<Renderer>();
	//带模型材质的renderers
	List<Renderer> bodies = new List<Renderer>();

	float originalOutlineWidth;

	float hitOutlineWidth;

	bool isOutlineFixed = false;

	Transform myTransform;

    Skill currentSkill;

    TrailEmitter trailEmitter;

	GameObject magicEffect;

    public void init()
    {
        if (aniCom == null)
        {
            aniCom = GetComponentInChildren<Animation>();
        }
        // Run and dodge play at 1.5x here; lookingForOriginalPos later changes the run speed.
        aniCom[runAnimation].speed = 1.5f;
        aniCom[dodgeAnimation].speed = 1.5f;
		aniCom.Play(stayAniamtion);

        trailEmitter = aniCom.gameObject.AddComponent<TrailEmitter>() as TrailEmitter;
        trailEmitter.autoShow = false;

        // The object's name must contain "_Battle", or IndexOf returns -1 and Substring throws; a
        // name like "Foo_Battle(Clone)" gives "Foo", which picks the body material.
        string raceName = gameObject.name.Substring(0, gameObject.name.IndexOf("_Battle"));

        // toonRenderers leaves out weapon effects, the shadow and trail renderers, so only the
        // model and its weapon get outline changes.
        toonRenderers = new List<Renderer>();
        foreach (Renderer tRenderer in GetComponentsInChildren<Renderer>())
        {
            //忽略武器上的trail
            if (tRenderer.tag.Equals("WeaponEffect"))
                continue;

            if (tRenderer.name.Equals("shadowObject"))
                continue;

            if (tRenderer.GetComponent<WeaponTrail>() != null)
                continue;

            // Renderers whose name contains "wuqi" get the shared "Weapons" material; all others
            // get the race material; a raceName of "LvBu" keeps its own materials.
            if (!tRenderer.name.Contains("wuqi"))
            {
                if (!raceName.Equals("LvBu"))
                    tRenderer.material = ResourceLoader.loadCharacterMaterial(raceName);
            }
            else
            {
                if (!raceName.Equals("LvBu"))
                    tRenderer.material = ResourceLoader.loadCharacterMaterial("Weapons");
            }
            toonRenderers.Add(tRenderer);
        }

        // bodies takes every renderer, shadow included, so showUp hides the whole figure.
        bodies = new List<Renderer>();
        foreach (Renderer tRenderer in GetComponentsInChildren<Renderer>())
        {
            bodies.Add(tRenderer);
        }
        myTransform = transform;
        trailEmitter= GetComponentInChildren<TrailEmitter>();
    }

	void FixedUpdate()
	{
		// Forces local height to 0 on each physics step, so tweens and animations can't lift or
		// sink the character.
		if(myTransform == null){
			myTransform = transform;
		}
		myTransform.localPosition = new Vector3(myTransform.localPosition.x,0.0f,myTransform.localPosition.z);
	}

	/// <summary>
	/// Expects characterName to be set first, because the state bar shows it here; pPoss is passed
	/// on as the rest flag for the entry victory animation.
	/// </summary>
	public void init(Vector3 pOriginalPos, int pToward, BattleCharacter pCharacter, bool pPoss = true)
	{
		originalPos = pOriginalPos;
		toward = pToward;
		characterInf = pCharacter;
		characterID = pCharacter.characterID;
		
		currentHp = pCharacter.currentHP;
		totalHp = pCharacter.totalHP;

		// The state bar exists only when a stateShowerBox is present; every later use checks
		// stateShower for null.
		if (GameData.singleTon().stateShowerBox != null)
		{
			GameObject initObj = Instantiate(Resources.Load("UI/Others/CharacterStateShower") as GameObject,
			                                 originalPos + (Vector3.up * 4.5f), Quaternion.identity) as GameObject;
			initObj.transform.parent = GameData.singleTon().stateShowerBox.transform;
			stateShower = initObj.GetComponent<CharacterStateShower>();
            stateShower.setName(characterName);
			stateShower.setHealthBar(currentHp,totalHp);
			stateShower.setTarget(transform);		
		}
		StartCoroutine(buffAni(0.0f, pPoss));
	}

	IEnumerator buffAni(float delayTime, bool pPoss)
	{
		yield return new WaitForSeconds(delayTime);
		float aniTime = playAnimation(victoryAnimation, pPoss);

		// Buff effects appear 3 s after entry when the pose returns to rest, or 2 s when it
		// doesn't.
		yield return new WaitForSeconds(pPoss ? 3 : 2);

		for (int i = 0; i < characterInf.buffs.Count; i++)
		{
			CharacterBuff buff = characterInf.buffs[i];
			string prefabName = "Skills/Skill_" + buff.skillID;
		    GameObject buffPrefab = (GameObject)Resources.Load(prefabName);
			// A skill with no prefab of its own falls back to Skill_1000.
			if(buffPrefab == null)
			{
				prefabName = "Skills/Skill_1000";
				buffPrefab = (GameObject)Resources.Load(prefabName);
			}
			// Effects stack upward, one unit per buff: buff 0 sits 4 units above originalPos and
			// buff 1 sits 5 units above.
			GameObject go = Instantiate(buffPrefab, (originalPos + Vector3.up * (4+i)), Quaternion.identity) as GameObject;
			if (GameData.singleTon().effectBox != null)
			{
				go.transform.parent = GameData.singleTon().effectBox.transform;
			}
		}

		// One sound plays for the whole set of buffs, not one per buff.
		if (characterInf.buffs.Count > 0)
		{
			GameData.singleTon().currentSoundMgr.playSkillSound(0);
		}
    }

    public void setOutlineWidthScale(float pScale)
    {
        if (isOutlineFixed)
        {
            return;
        }
        // Widths are only worked out inside the loop, so with no toon renderers the stored widths
        // stay unchanged. With pScale 1.5, the normal width is 0.003 and the hit width is 0.009.
        foreach (Renderer tRenderer in toonRenderers)
        {
            originalOutlineWidth = 0.0020f * pScale;
            hitOutlineWidth = originalOutlineWidth * 3;
            tRenderer.material.SetFloat("_Outline", originalOutlineWidth);
        }
    }

	/// <summary>
	/// While the outline is fixed it is 0.006 wide and black, and setOutlineWidthScale does
	/// nothing. Unfixing it restores the last normal width but leaves the colour as it is.
	/// </summary>
	public void fixOutline(bool pFixed)
	{
		isOutlineFixed = pFixed;
		if (isOutlineFixed)
		{
			foreach (Renderer tRenderer in toonRenderers)
			{
				tRenderer.material.SetFloat("_Outline", 0.006f);
				tRenderer.material.SetColor("_OutlineColor", Color.black);
			}
		}
		else
		{
			foreach (Renderer tRenderer in toonRenderers)
			{
				tRenderer.material.SetFloat("_Outline", originalOutlineWidth);
			}
		}
	}

	/// <summary>
	/// Shows the hit outline at three times the normal width, then recoverOutlineColor puts back
	/// black at the normal width after 0.2 s.
	/// </summary>
	public void blinkOutlineColor(Color pColor)
	{
		foreach (Renderer tRenderer in toonRenderers)
		{
			tRenderer.material.SetColor("_OutlineColor", pColor);
			tRenderer.material.SetFloat("_Outline", hitOutlineWidth);
		}
		StartCoroutine(recoverOutlineColor(0.2f));
	}
	
	IEnumerator recoverOutlineColor(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		foreach (Renderer tRenderer in toonRenderers)
		{
			tRenderer.material.SetColor("_OutlineColor", Color.black);
			tRenderer.material.SetFloat("_Outline", originalOutlineWidth);
		}
	}

	public void resetPosition(Vector3 pOriginalPos)
	{
		originalPos = pOriginalPos;
		StartCoroutine(lookingForOriginalPos());
	}

	/// <summary>
	/// Walks home at speed 7 with the run animation slowed to 1.1x, then sets run speed to 1.8x and
	/// turns to face the side's direction.
	/// </summary>
	IEnumerator lookingForOriginalPos()
	{
		float time = moveTo(originalPos, originalPos, 7);
		aniCom[runAnimation].speed = 1.1f;
		yield return new WaitForSeconds(time);
		aniCom[runAnimation].speed = 1.8f;
		rest();
	}

	public void showUp(bool pShow)
	{
		foreach (Renderer tBody in bodies)
		{
			tBody.enabled = pShow;
		}
		if (stateShower != null)
		{
			stateShower.gameObject.SetActive(pShow);
		}
	}

	public void showState(bool pShow)
	{
		if (stateShower != null)
		{
			stateShower.gameObject.SetActive(pShow);
		}
	}

	/// <summary>
	/// Hides the character and its state bar one second after the call.
	/// </summary>
	public void delayDisappear()
	{
		StartCoroutine(delayDis(1.0f));
	}
	IEnumerator delayDis(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		showUp(false);
	}

	/// <summary>
	/// isDead is set first, so later hits in playHurt no longer trigger death again. The character
	/// is hidden one second after the death animation ends.
	/// </summary>
	public void die()
	{
		isDead = true;
		GameData.singleTon().currentSoundMgr.playCharacterDeadSound(characterSound);
		float aniTime = (this.playAnimation(dieAnimation));		
		Debug.LogError("播放死亡动画 ");
		if (GameData.singleTon().currentGame != null)
		{
			GameData.singleTon().currentGame.gameUI.markCharacterDead(characterTag, formationOrder);
		}
		StartCoroutine(delayDie(aniTime));
	}
	IEnumerator delayDie(float pDelayTime)
	{
		yield return new WaitForSeconds(pDelayTime);
		yield return new WaitForSeconds(1.0f);
		this.showUp(false);
	}

	public void changeLayerTo(int layerIndex){
		gameObject.layer = layerIndex;
		foreach (Transform tChild in transform.GetComponentsInChildren<Transform>()){
			tChild.gameObject.layer = layerIndex;
		}
	}
	
	/// <summary>
	/// The turn and the move run as tweens at the same time. The turn speed is 720 degrees per
	/// second, so a 180° turn takes 0.25 s. The move time is distance / speed, so 14 units at speed
	/// 20 take 0.7 s. Only the move time is returned, for callers to wait on.
	/// </summary>
	public float moveTo(Vector3 tLookTarget, Vector3 tPosition, float speed = 20.0f)
	{
		aniCom.CrossFade(runAnimation);
        float angel = Mathf.Abs(UsefulMath.angleAroundAxis(transform.forward, tLookTarget - transform.localPosition, Vector3.up));
        float lookTime = angel / 720.0f;//720 is the speed for 1 seconds;

		float distance = Vector3.Distance(transform.localPosition, tPosition);
		float moveTime = distance / speed;
		Debugger.print("distance :: " + distance + "  ;;;  move time :: " + moveTime);
		iTween.LookTo(gameObject, iTween.Hash("looktarget", tLookTarget,  "time", lookTime, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(gameObject, iTween.Hash("position", tPosition, "time", moveTime, "easetype", iTween.EaseType.linear));
		return moveTime;
	}
	
	/// <summary>
	/// isHit == 1 means a hit. For example, a hurtPoint of 50 against a currentHp of 30 leaves -20,
	/// which is clamped to 0 and leads to die().
	/// </summary>
	public void playHurt(BattleSufferer pSufferer)
	{
        Debug.LogError("pSufferer.isHit   " + pSufferer.isHit);
        if (pSufferer.isHit == 1)
        {
            Debug.LogError("击中了");
			string hurtPointStr = string.Empty;
			currentHp -= pSufferer.hurtPoint;
			
			if (currentHp <= 0)
			{
				currentHp = 0;
			}
			
			hurtPointStr ="-" + pSufferer.hurtPoint;
			Color color = Color.red;
			
			// On a critical hit the localized prefix goes in front of "-N", and the text turns
			// yellow instead of red.
			if (pSufferer.isCritical == 1)
			{
				//暴击展现时的玩家提示字符
				hurtPointStr = Localization.instance.Get("Hurt_Critical") + hurtPointStr;
				
				color = Color.yellow;
			}
			
			// Floating text is shown only when a main camera exists.
			if (Camera.main != null)
			{
				dbCom.drop(Camera.main, hurtPointStr, transform.localPosition, 1.5f, color);
			}
			
			blinkOutlineColor(Color.red);
			
			GameData.singleTon().currentSoundMgr.playCharacterHitSound(characterSound);
			
			GameData.singleTon().currentGame.gameUI.refreshHPBar(characterTag);
			
			// Death follows either the server's isDead flag or HP reaching 0. A character that is
			// already dead plays no further hurt animation.
			if (!isDead)
			{
				if (pSufferer.isDead == 1 || currentHp == 0)
				{
					Debug.LogError("检测到死亡");
					die();
				}
				else
				{
					float delay = aniCom[beatenAnimation].length;
					// Stop before Play restarts the beaten animation from the start, even when it
					// is already playing; recover goes back to idle after its length.
					aniCom.Stop();
					aniCom.Play(beatenAnimation);
					StartCoroutine(recover(delay));						
				}
			}
        }
        else
        { 
            Debug.LogError("未击中");
            if (Camera.main != null)
            {    
                dbCom.drop(Camera.main, "Miss!", transform.localPosition, 1.5f, Color.cyan);
            }
            float delay = aniCom[dodgeAnimation].length;
            aniCom.CrossFade(dodgeAnimation);
            StartCoroutine(recover(delay));						
        }
		// The state bar is updated on misses too, where it just shows the unchanged HP.
		if(stateShower != null){
			stateShower.setHealthBar(currentHp, totalHp);
		}
	}

	IEnumerator recover(float t)
	{
		yield return new WaitForSeconds(t);
		aniCom.CrossFade(stayAniamtion);
	}

	/// <summary>
	/// Faces originalPos plus toward times world forward, so toward 1 looks along +Z and -1 along
	/// -Z. The turn takes angle / 720 seconds. iTween then calls fixUp by message to snap the
	/// rotation exactly. Returns the turn time.
	/// </summary>
	public float rest()
	{
		aniCom.CrossFade(stayAniamtion);
        float angel = Mathf.Abs(UsefulMath.angleAroundAxis((float)toward * Vector3.forward, transform.forward, Vector3.up));
        float lookTime = angel / 720.0f;//720 is the speed for 1 seconds;
		iTween.LookTo(gameObject, iTween.Hash("looktarget", originalPos + (float)toward * Vector3.forward, "time", lookTime, "easetype", iTween.EaseType.linear, "oncomplete", "fixUp"));
		return lookTime;
	}

	void fixUp()
	{
		transform.rotation = Quaternion.LookRotation((float)toward * Vector3.forward);
	}

	IEnumerator delayRest(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		rest();
	}
	
	/// <summary>
	/// Fetches aniCom lazily, so it works even before init(). With pRest, the pose goes back to
	/// rest after the animation length. Returns that length.
	/// </summary>
	public float playAnimation(string animationName, bool pRest = false){
		if (aniCom == null)
		{
			aniCom = GetComponentInChildren<Animation>();
		}
        aniCom.CrossFade(animationName);
		float aniTime = aniCom[animationName].length; 
		if (pRest)
			StartCoroutine(delayRest(aniTime));
		return aniTime;
	}

    public void showTrail()
    {
        if (trailEmitter == null)
        {
            return;
        }
        trailEmitter.showTrail();
    }
	
	/// <summary>
	/// Only one magic effect exists at a time; it is parented to the character so it follows it,
	/// 0.1 units above its position.
	/// </summary>
	public void showMagic(){
		if(magicEffect != null){
			Destroy(magicEffect);
		}
		magicEffect = Instantiate(Resources.Load("Effects/prefab/skill_eff/skill_eff_magic"), transform.position + Vector3.up*0.1f, Quaternion.identity) as GameObject;
		magicEffect.transform.parent = transform;
	}

	public void hideMagic()
	{
		if (magicEffect != null){
			Destroy(magicEffect);
		}
	}

    /// <summary>
    /// targetID and sufferers are stored on the character for this action. The skill component is
    /// found by the name that NounMapper gives for the skill ID, and an existing component is
    /// reused before a new one is added. Returns the duration from the skill's execute, or 0 when
    /// no skill component can be resolved.
    /// </summary>
    public float action(BattleAction pAction)
    {
        targetID = pAction.suffererID;
        sufferers = pAction.sufferers;
        string actionName = NounMapper.getSkillNameByID(pAction.skillID);
        currentSkill = gameObject.GetComponent(actionName) as Skill;
        if (currentSkill == null)
        {
		    Debugger.print("Skill Name::::"+actionName);
            currentSkill = gameObject.AddComponent(actionName) as Skill;
        }

        if (currentSkill != null)
        {
            currentSkill.skillID = pAction.skillID;
            return currentSkill.execute(this);
        }

        return 0;
    }

    public float victory()
    {
        float aniTime = playAnimation(victoryAnimation);
        // WrapMode.Once plus Stop after the clip length leaves the victory pose from running on.
        aniCom[victoryAnimation].wrapMode = WrapMode.Once;
		StartCoroutine(waitVictory(aniCom[victoryAnimation].length));
        return aniTime;
    }
	IEnumerator waitVictory(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		aniCom.Stop();
	}


    /// <summary>
    /// Returns the list that init() built, which includes the shadow renderer; the rebuild below,
    /// which leaves out shadowObject, runs only if the list is null.
    /// </summary>
    public List<Renderer> getBodies()
    {
        if (bodies == null)
        {
            bodies = new List<Renderer>();
            foreach (Renderer tBody in GetComponentsInChildren<Renderer>())
            {
                if (tBody.name.Equals("shadowObject"))
                {
                    continue;
                }
                bodies.Add(tBody);
            }
        }
        return bodies;
    }

    //It is for skip something in effect and there are no problem with it
    public void stopEverything()
    {
        if (currentSkill)
        {
            currentSkill.stop();
        }
        if (magicEffect)
        {
            Destroy(magicEffect);
        }
        showState(false);
        iTween.Pause(gameObject);
        // Cancels every pending coroutine, including recover, delayRest, delayDie and the outline
        // restore, so no state change fires after the skip.
        StopAllCoroutines();
		aniCom.Stop();
    }
}
