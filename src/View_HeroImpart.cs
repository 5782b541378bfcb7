/*
 * Transfers experience from a chosen source hero into a target hero, in normal or advanced mode.
 * initHeroImpartView stores the target and draws its panel. openHeroList opens a hero list only if
 * an eligible source exists, and the choice made there flows into chooseSourceHero, which requests
 * a preview from the server. The preview response runs showImartReadyResult, which shows the
 * source panel and the projected level and exp. An impart button then requests the actual
 * transfer, and that response runs showImartResult, which resets the source slot and redraws the
 * target. The response handlers are registered only while the view is enabled.
 */
using UnityEngine;

public class View_HeroImpart : BaseView {
	
	//Target hero part
	public UISprite targetHeroImage;
	public UILabel targetHeroName;
	public UILabel targetHeroLevel;
	public StarSignView targetStarSign;
	
	public UILabel startLevel;
	public UILabel toLevel;
	public UILabel expLabel;
	public UISlider expBar;
	public GameObject toLevelPart;
	
	//source hero part
	public UISprite sourceHeroImage;
	public UILabel sourceHeroName;
	public UILabel sourceHeroLevel;
	public StarSignView sourceStarSign;
	
	public UILabel labelAvailableEXP;
	
	public GameObject addHeroSlot;
	public GameObject sourceHero;
	public GameObject targetHero;
	
	public UIImageButton impart80Button;
	public UIImageButton impart100Button;
	public GameObject tipPos;
	
	/// <summary>
	/// -1 means no source hero is chosen. The impart buttons refuse to act on -1, and a finished
	/// transfer resets the field to it.
	/// </summary>
	private int sourceHeroID = -1;
	/// <summary>
	/// The hero that receives the exp. It is set once by initHeroImpartView and excluded from the
	/// source candidates.
	/// </summary>
	private int targetHeroID = -1;
	/// <summary>
	/// 0 is normal and 1 is advanced. It starts at 0, so a fresh preview shows the normal
	/// projection until an advanced click.
	/// </summary>
	private int isAdvanced;
	
	private void OnEnable()
	{
		// The preview response is bound to showImartReadyResult and the transfer response to
		// showImartResult. OnDisable removes both, so a disabled view ignores late responses.
		GameData.singleTon().registerEvent(CommandName.heroImpartResultData, showImartReadyResult);
		GameData.singleTon().registerEvent(CommandName.heroImpartProcessData, showImartResult);
	}	
	private void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.heroImpartResultData, showImartReadyResult);
		GameData.singleTon().unregisterEvent(CommandName.heroImpartProcessData, showImartResult);
	}
	
	//---------------------------------------
	//   Init
	//---------------------------------------
	
	public void initHeroImpartView(int pHeroID)
	{
		base.initView();
		this.transform.localPosition = new Vector3(0,0,-1800);
		targetHeroID = pHeroID;
		fillTargetHeroInformation();
	}
	
	/**
	 * fill in the left hero information
	 */
	void fillTargetHeroInformation()
	{
		HeroData tHeroInfo = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, targetHeroID);
		PlayerHero phi = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, targetHeroID);
		// Exp needed for the target's current level, looked up by the hero's exp table id and
		// level.
		int tNeedExp = ExpPrototype.getExpByIDAndLevel(tHeroInfo.expID, phi.heroLevel);
		
		targetHeroImage.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		targetHeroImage.spriteName = tHeroInfo.imageName;
		
		targetHeroName.text = phi.heroFinalName;
		targetHeroName.color = NounMapper.getColorByQuality(tHeroInfo.quality);
		targetHeroName.effectColor = UsefulMath.getColorByFactor(targetHeroName.color,0.8f);
		
		targetHeroLevel.text = "LV." + phi.heroLevel;
		
		startLevel.text = "LV." + phi.heroLevel;
		expLabel.text = phi.exp + "/" + tNeedExp;
		
		// This avoids dividing by zero. For example, 30 exp of a needed 120 fills the bar to 0.25.
		if(tNeedExp == 0)
		{
			expBar.sliderValue = 0;
		}
		else
			expBar.sliderValue = (float)phi.exp / tNeedExp;
		
		targetStarSign.setStarNumber(tHeroInfo.quality);
	}
	
	void openHeroList()
	{
		bool hasProperHero = false;
		
		foreach(PlayerHero tHero in GameData.singleTon().playerHeroData.playerHeroes)
		{
			// A hero is eligible only if it is not the target, is above level 1, has nonzero total
			// exp and has state 0. The loop stops at the first match; the list view does its own
			// filtering.
			if(tHero.heroID != targetHeroID && tHero.heroLevel > 1 && tHero.totalExp != 0 && tHero.state == 0)
			{
				hasProperHero = true;
				break;
			}
		}
		
		if(hasProperHero)
		{
			View_HeroList tHeroList = PopViewManager.openView_HeroList(View_HeroListType.Impart, targetHeroID);
			
			//position
			tHeroList.transform.localPosition = new Vector3(0,0,transform.localPosition.z - 100);
			
			// The list reports the picked hero id to chooseSourceHero.
			tHeroList.chooseEvent += chooseSourceHero;
		}
		else
		{
			PopViewManager.showError(true,Localization.instance.Get("HeroImpart_HeroLimit"));
			return;
		}
	}
	
	void chooseSourceHero(int pHeroID)
	{
		sourceHeroID = pHeroID;
		
		PopViewManager.showWaiting(true);
		// The waiting overlay stays up until showImartReadyResult hides it.
		HeroDataRequester.requestHeroImpartResultData(pHeroID, targetHeroID);
	}
	
	//Normal impart
	void clickImpart80()
	{
		if(sourceHeroID == -1)
		{
			PopViewManager.showError(true,Localization.instance.Get("HeroImpart_NoHeroChoosed"));
			return;
		}
		
		isAdvanced = 0;
		// The labels are updated right away from the last cached preview, before the transfer
		// request goes out.
		toLevel.text = "LV." + GameData.singleTon().heroImpartResultData.normalLevel;
		labelAvailableEXP.text = GameData.singleTon().heroImpartResultData.normalExp.ToString();
		
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroImpartProcessData(sourceHeroID, targetHeroID, isAdvanced);
		
	}
	//Advanced impart
	void clickImpart100()
	{
		if(sourceHeroID == -1)
		{
			PopViewManager.showError(true,Localization.instance.Get("HeroImpart_NoHeroChoosed"));
			return;
		}
		
		isAdvanced = 1;
		toLevel.text = "LV." + GameData.singleTon().heroImpartResultData.advancedLevel;
		labelAvailableEXP.text = GameData.singleTon().heroImpartResultData.advancedExp.ToString();	
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroImpartProcessData(sourceHeroID, targetHeroID, isAdvanced);
	}
	
	void showImartReadyResult()
	{
		PopViewManager.showWaiting(false);
		
		// The empty add-slot is swapped for the filled source panel.
		addHeroSlot.SetActive(false);
		sourceHero.SetActive(true);
		
		// Uses the id stored by chooseSourceHero, since the response carries no argument.
		HeroData tHeroInfo = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, sourceHeroID);
		PlayerHero phi = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, sourceHeroID);
		
		sourceHeroImage.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		sourceHeroImage.spriteName = tHeroInfo.imageName;
		
		sourceHeroName.text = phi.heroFinalName;
		sourceHeroName.color = NounMapper.getColorByQuality(tHeroInfo.quality);
		sourceHeroName.effectColor = UsefulMath.getColorByFactor(sourceHeroName.color,0.8f);
		
		sourceHeroLevel.text = "LV." + phi.heroLevel;
		
		sourceStarSign.setStarNumber(tHeroInfo.quality);
		
		// Replaces the single level label with the from-to level part.
		targetHeroLevel.gameObject.SetActive(false);
		toLevelPart.gameObject.SetActive(true);
		
		// Shows whichever mode was clicked last; the default is normal.
		if(isAdvanced == 0)
		{
			toLevel.text = "LV." + GameData.singleTon().heroImpartResultData.normalLevel;
			labelAvailableEXP.text = GameData.singleTon().heroImpartResultData.normalExp.ToString();
		}
		else if(isAdvanced == 1)
		{
			toLevel.text = "LV." + GameData.singleTon().heroImpartResultData.advancedLevel;
			labelAvailableEXP.text = GameData.singleTon().heroImpartResultData.advancedExp.ToString();
		}
	}
	
	void showImartResult()
	{
		PopViewManager.showWaiting(false);
		
		// Restores the empty add-slot so a new source can be picked, and hides the source panel
		// and projection.
		addHeroSlot.SetActive(true);
		sourceHero.SetActive(false);
		
		targetHeroLevel.gameObject.SetActive(true);
		toLevelPart.gameObject.SetActive(false);
		
		//播放传承成功
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_SkillMix);
		NGUITools.AddChild(tipPos, (GameObject)Resources.Load("UI/Others/TipTitle/Improve_Normal"));
		
		// Clearing the id forces a new choice before the next transfer.
		sourceHeroID = -1;
		
		// Redraws the target panel, level and exp bar from the current player hero data.
		fillTargetHeroInformation();
	}
}
