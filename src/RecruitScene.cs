/*
 * Hero recruitment screen with three tiers: low, medium and high. OnEnable registers handlers for
 * the state and execute responses, and Start lays out the UI, shows a waiting indicator and
 * requests the state. showRecruitDetail fills in prices and free counts and starts the cooldown
 * countdown, which FixedUpdate ticks through refreshTime once per accumulated second. recruit
 * sends the chosen tier, and showRecruitResult loads the hero model, marks it as a hero or a soul
 * and plays the mask and character tweens. delayPush then runs the door and camera animations,
 * switches cameras and reveals the stars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecruitScene : MonoBehaviour {
	public GameObject root;
	// UIs
	public GameObject top;
	public GameObject bottom;
	public GameObject result;
	public UIImageButton JoinButton;
	public Transform backButtonTrans;
	public Transform goldTrans;
	public GameObject[] stars;
	public GameObject baseUIObject;
	// Informations
	public Transform heroTrans;
	public UILabel resultLabel;
	public UILabel nameLabel;
	public UILabel lowfreeCount;
	public UILabel mediumFreeCount;
	public UILabel highFreeCount;
	public UILabel lowGold;
	public UILabel mediumGold;
	public UILabel highGold;
	public UILabel lowTime;
	public UILabel mediumTime;
	public UILabel highTime;
	public UILabel goldLabel;
	public UISlider lowProgress;
	public UISlider mediumProgress;
	public UISlider highProgress;
	public GameObject mediumFirst;
	public GameObject highFirst;
	public GameObject purpleEffect;
	// recruit effect
	public TweenPosition[] characters;
	public TweenColor mask;
	public Animation doorAnimation;
	public Animation cameraAnimation;
	public Camera pushCam;
	public Camera showCam;
	
	private HeroStandBy hero;
	private int starLevel;
	private long lowTimeCounter;
	private long mediumTimeCounter;
	private long highTimeCounter;
	private bool beginCount;
	private long timer;
	/// <summary>
	/// -1 until recruit is called; it indexes characters in showRecruitResult, so -1 matches none
	/// and all are hidden.
	/// </summary>
	private int choosedType = -1;
	
	/// <summary>
	/// Full cooldown lengths in milliseconds (10 min, 24 h, 72 h), used as the scale for the
	/// progress sliders.
	/// </summary>
	private double lowTotalTime = 10*60*1000;
	private double mediumTotalTime = 24*60*60*1000;
	private double highTotalTime = 72*60*60*1000;
	
	void OnEnable()
	{
		// These are registered in OnEnable and removed in OnDisable with the same delegates, so
		// responses reach this screen only while it is enabled.
		GameData.singleTon().registerEvent(CommandName.heroRecruitStateData, showRecruitDetail);
		GameData.singleTon().registerEvent(CommandName.heroRecruitExcuteData, showRecruitResult);
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.heroRecruitStateData, showRecruitDetail);
		GameData.singleTon().unregisterEvent(CommandName.heroRecruitExcuteData, showRecruitResult);
	}

	// Use this for initialization
	void Start () {
		PopViewManager.uiRoot = root;
		
		// Positions are measured from half the real screen width, which keeps both items anchored
		// to the right edge.
		backButtonTrans.localPosition = new Vector3(UsefulMath.getRealWidth() * 0.5f - 35f, -285f, 0f);
		goldTrans.localPosition = new Vector3(UsefulMath.getRealWidth() * 0.5f - 310f, -290f, 0f);

		goldLabel.text = NounMapper.getShortNumber(GameData.singleTon().playerData.gold);
		
		cameraAnimation["cam_move"].speed = 1.3f;
		
		// The waiting indicator stays up until showRecruitDetail hides it.
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroRecruiteStateData();

		if(GuideMananger.Instance.Enabled)
		{
			GuideMananger.Instance.ActionTarget = gameObject;
			GuideMananger.Instance.ShowGuide();
		}
	}

	void FixedUpdate() {
		if(beginCount)
		{
			// Inside FixedUpdate, deltaTime is the fixed step, truncated to whole milliseconds.
			// For example, a 0.02 s step adds 20 each time, so refreshTime runs every 50 steps.
			timer += (int)(Time.deltaTime * 1000);
			if(timer >= 1000)
			{
				refreshTime();
			}
		}
	}

	void refreshTime()
	{
		// The whole accumulated timer is subtracted, overshoot included, so no time is lost
		// between refreshes.
		lowTimeCounter -= timer;
		lowTimeCounter = lowTimeCounter <= 0 ? 0 : lowTimeCounter;
		
		mediumTimeCounter -= timer;
		mediumTimeCounter = mediumTimeCounter <= 0 ? 0 : mediumTimeCounter;
		
		highTimeCounter -= timer;
		highTimeCounter = highTimeCounter <= 0 ? 0 : highTimeCounter;
		
		timer = 0;
		
		lowTime.text = UsefulMath.getTime(lowTimeCounter);
		mediumTime.text = UsefulMath.getTime(mediumTimeCounter);
		highTime.text = UsefulMath.getTime(highTimeCounter);
		
		// Double division gives the remaining fraction; for example, 12 h left on the medium tier
		// gives 43,200,000 / 86,400,000 = 0.5.
		lowProgress.sliderValue = (float)(lowTimeCounter / lowTotalTime);
		mediumProgress.sliderValue = (float)(mediumTimeCounter / mediumTotalTime);
		highProgress.sliderValue = (float)(highTimeCounter / highTotalTime);
		
		HeroRecruitStateData data = GameData.singleTon().heroRecruitStateData;
		
		// A tier counts as free only when it has free uses left and its cooldown has reached 0.
		// Its time and count labels turn green then, and red otherwise.
		bool lowFree = data.lowFreeCount > 0 && lowTimeCounter == 0;
		bool mediumFree = data.mediumFreeCount > 0 && mediumTimeCounter == 0;
		bool highFree = data.highFreeCount > 0 && highTimeCounter == 0;
		
		lowTime.color = lowFree ? Color.green : Color.red;
		lowfreeCount.color = lowTime.color;
		
		mediumTime.color = mediumFree ? Color.green : Color.red;
		mediumFreeCount.color = mediumTime.color;
		
		highTime.color = highFree ? Color.green : Color.red;
		highFreeCount.color = highTime.color;
	}

	void recruit(string pTypeStr)
	{
		// int.Parse throws on a non-numeric string. The parsed tier is both the request type and
		// the index of the character tween to play.
		choosedType = int.Parse(pTypeStr);
		
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroRecruitExcuteData(choosedType);
	}

	IEnumerator delayPush()
	{
		yield return new WaitForSeconds(0.3f);
		doorAnimation.Play();
		cameraAnimation.Play();
		yield return new WaitForSeconds(0.6f);
		
		pushCam.enabled = false;
		showCam.enabled = true;
		
		// hero is set in showRecruitResult before this coroutine starts.
		hero.actSomething();

		// The stars reveal in parallel while the result panel appears 0.5 s later.
		StartCoroutine(delayShowStars());
		
		yield return new WaitForSeconds(0.5f);
		result.SetActive(true);

		if(GuideMananger.Instance.Enabled)
		{
			GuideMananger.Instance.ShowGuide();
		}
	}

	IEnumerator delayShowStars()
	{
		// stars must hold at least starLevel entries; they appear 0.1 s apart.
		for(int i = 0; i < starLevel; i++)
		{
			stars[i].SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
	}

	void showRecruitDetail()
	{
		PopViewManager.showWaiting(false);
		
		HeroRecruitStateData data = GameData.singleTon().heroRecruitStateData;
		
		beginCount = true;
		// The cooldowns arrive in milliseconds, matching the totals above. refreshTime runs at
		// once so the labels are correct before the first tick.
		lowTimeCounter = data.lowTimeCD;
		mediumTimeCounter = data.mediumTimeCD;
		highTimeCounter = data.highTimeCD;
		refreshTime();
		
		lowfreeCount.text = data.lowFreeCount + " / 5";
		lowGold.text = data.lowNeedGold.ToString();
		// The low price shows when no free uses are left or the cooldown is running. Medium and
		// high check only their free counts.
		lowGold.transform.parent.gameObject.SetActive(data.lowFreeCount <= 0 || lowTimeCounter > 0);
		mediumFreeCount.text = data.mediumFreeCount.ToString();
		mediumGold.text = data.mediumNeedGold.ToString();
		mediumGold.transform.parent.gameObject.SetActive(data.mediumFreeCount <= 0);
		highFreeCount.text = data.highFreeCount.ToString();
		highGold.text = data.highNeedGold.ToString();
		highGold.transform.parent.gameObject.SetActive(data.highFreeCount <= 0);
		
		mediumFirst.SetActive(data.mediumFirst == 0);
		highFirst.SetActive(data.highFirst == 0);
	}
	
	void showRecruitResult()
	{
		PopViewManager.showWaiting(false);
		
		// The countdown stops while the result is shown.
		beginCount = false;
		
		HeroRecruitExcuteData data = GameData.singleTon().heroRecruitExcuteData;
		HeroData hero = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, data.heroID);
		
		GameObject heroObject = ResourceLoader.loadCharacterModel(hero.modelID, false);
		// The model is initialised before it is parented and reset to the hero anchor.
		heroObject.GetComponent<HeroStandBy>().init();
		heroObject.transform.parent = heroTrans;
		heroObject.transform.localPosition = Vector3.zero;
		heroObject.transform.localRotation = Quaternion.identity;
		heroObject.transform.localScale = Vector3.one;

		this.hero = heroObject.GetComponent<HeroStandBy>();
		// The purple effect shows only for a full hero (type 0) whose quality is above 3.
		purpleEffect.SetActive(data.type == 0 && hero.quality > 3);
		
		nameLabel.text = hero.heroName;
		nameLabel.color = NounMapper.getColorByQuality(hero.quality);
		nameLabel.effectColor = UsefulMath.getColorByFactor(nameLabel.color, 0.8f);

		if(data.type == 0)
		{
			JoinButton.gameObject.SetActive(true);
			resultLabel.text = Localization.instance.Get("HeroRecruit_Hero");
		}
		else
		{
			// A non-zero type shows a soul: the shadowObject renderer is hidden, every other
			// renderer is given a new array of shadow materials, and the name gets " X" plus the
			// count.
			List<Renderer> bodies = this.hero.getBodies();
			foreach(Renderer tR in bodies)
			{
				if(tR.name.Equals("shadowObject"))
				{
					tR.enabled = false;
					continue;
				}
				
				tR.enabled = true;
				int tLen = tR.materials.Length;
				
				// Renderer.materials returns a copy, so the whole array has to be assigned back
				// for the change to apply.
				Material[] tMaterials = new Material[tLen];
				for(int j = 0; j < tLen; j ++)
				{
					tMaterials[j] = Resources.Load("Effects/materials/shadow_mat") as Material;
				}
				tR.materials = tMaterials;
			}
			resultLabel.text = Localization.instance.Get("HeroRecruit_Soul");
			nameLabel.text += " X" + data.count;
			
			JoinButton.gameObject.SetActive(false);
		}
		
		starLevel = hero.quality;
		// This centres the stars 100 units apart; for example, quality 3 gives x = -100, 0, 100.
		int startPostion = - (starLevel - 1) * 50;
		for(int i = 0; i < starLevel; i++)
		{
			stars[i].transform.localPosition = new Vector3(startPostion + i * 100, 0, stars[i].transform.localPosition.z);
		}
		
		top.SetActive(false);
		bottom.SetActive(false);
		
		mask.enabled = true;
		mask.Play (true);
		
		// Only the chosen tier's character tween plays; the others are hidden.
		for(int i = 0; i < characters.Length; i++)
		{
			if(i == choosedType)
			{
				characters[i].enabled = true;
				characters[i].Play(true);
			}
			else
			{
				characters[i].gameObject.SetActive (false);
			}
		}
		
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_RecruitFinish);
		
		baseUIObject.SetActive(false);
		
		StartCoroutine(delayPush());
	}

	void goOnBoard()
	{
		// Disabling the button's message stops further taps before the navigation.
		JoinButton.GetComponent<UIButtonMessage>().enabled = false;
		PopViewManager.quickLinkToArmy();
	}
	
	void backToMainScene()
	{
		GameData.singleTon().currentSceneMgr.loadScene("land_0");
	}
	
	void recruitAgain()
	{
		Application.LoadLevelAsync("qiujiang");
	}
}
