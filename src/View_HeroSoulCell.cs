/*
 * Fills one hero soul cell: it shows the hero, the soul count against what the next step needs,
 * and enables the button only when the count reaches that requirement. An owned hero needs the
 * soul for its next breach and gets the breach label. An unowned hero needs the recruit count and
 * gets the recruit label.
 */
using UnityEngine;

public class View_HeroSoulCell : PageTableViewCell {

	public UILabel labelName;
	public UISprite spriteNation;
	public UISprite spriteHeroIcon;
	public StarSignView starSign;
	public UILabel labelNumber;
	public UISlider sliderNumber;
	public UILabel labelButton;
	
	public UIImageButton chooseButton;
	public GameObject newState;
	
	public event EventWithInt chooseEvent;

	public void configView_HeroSoulCell (int pHeroID) {
		PlayerHeroSoul _soul = PlayerHeroSoulData.getPlayerHeroSoulByID(GameData.singleTon().playerHeroSoulData, pHeroID);
		HeroData _hero = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, pHeroID);
		labelName.text = _hero.heroName;	
		labelName.color = NounMapper.getColorByQuality(_hero.quality);
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color ,0.8f);
		spriteNation.spriteName = NounMapper.getNationNameByID(_hero.country);
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.heroSoul);
		spriteHeroIcon.spriteName = _hero.imageName;		
		starSign.setStarNumber(_hero.quality);	
		if(PlayerHeroData.hasHeroOfID(GameData.singleTon().playerHeroData, pHeroID)){
			PlayerHero _orgHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, pHeroID);
			// The requirement is for breach count plus one, so a hero breached twice is measured
			// against the third breach of its quality.
			int _requiredSoul = BreachValuePrototype.getBreachDataOfQuality(GameData.singleTon().breachValuePrototype, _hero.quality ,_orgHero.breachCount+1).requiredSoul;
			labelNumber.text = _soul.soulCount + " / " +_requiredSoul;
			if(_requiredSoul != 0){
				// Float division keeps the fraction: 30 of 50 gives 0.6, where integer division
				// would give 0. A zero requirement skips the assignment and leaves the slider at
				// its earlier value.
				sliderNumber.sliderValue = (float)((float)_soul.soulCount / (float)_requiredSoul);
			}
			labelButton.text = Localization.instance.Get("HeroSoul_Breach");
		}else{
			int _recruit = _hero.recruitRequiredSoulCount;
			labelNumber.text = _soul.soulCount + " / " + _recruit;
			if(_recruit !=0 ){
				sliderNumber.sliderValue = (float)((float)_soul.soulCount / (float)_recruit);
			}
			labelButton.text = Localization.instance.Get("HeroSoul_Recruit");
		}	
		// The button is live only at a ratio of 1 or more, so 50 of 50 enables it and 49 of 50
		// does not.
		if(sliderNumber.sliderValue >= 1){
			chooseButton.setImageName("button_1","button_1_liang");
			chooseButton.GetComponent<UIButtonMessage>().enabled = true;
		}else{
			chooseButton.setImageName("button_1_off","button_1_off");
			chooseButton.GetComponent<UIButtonMessage>().enabled = false;
		}
		
	}
	
	public void enableStateNew(bool pEnabled){
		newState.SetActive(pEnabled);		
	}
	
	void choose(){
		if(chooseEvent != null){
			chooseEvent(mIndex);	
		}
	}
}
