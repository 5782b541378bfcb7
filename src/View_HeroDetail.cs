/*
 * Fills a hero detail popup from the hero and talent-skill prototypes plus a caller-supplied
 * attribute set, and offers two function buttons. The caller chooses the level, the stats, the
 * button captions and whether the buttons show. The two click handlers raise the matching event
 * for any subscriber and then destroy the popup.
 */
using UnityEngine;

public class View_HeroDetail : BaseView {
	public UILabel labelName;
	public UISprite spriteNation;
	public UISprite spriteHeroIcon;
	
	public UILabel labelLevel;
	public UILabel labelTalent;
	public UISprite spriteTalentIcon;
	
	public UILabel labelAP;
	public UILabel labelDP;
	public UILabel labelHP;
	public UILabel labelMP;
	
	public UILabel labelDescription;
	
	public UILabel labelLeftFunction;
	public UILabel labelRightFunction;
	
	public GameObject functionButtons;
	
	public event EventWithNoArgs leftFunctionEvent;
	public event EventWithNoArgs rightFunctionEvent;
	
	public void initView_HeroDetail(int pHeroID,int pLevel, HeroAttribute pAttribute, string pLeftStr, string pRightStr, bool pShowFunc = true)
	{
		base.initView();
		// Sets a fixed z of -600. The other views here use -500 and -1800, so this value sets
		// where the popup stacks against them.
		this.transform.localPosition = new Vector3(0,0,-600);
		HeroData tHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,pHeroID);
		SkillData tSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,tHeroData.talentSkillID);
		// If the player owns this hero, the name is the player's own final name; otherwise it is
		// the prototype's default name.
		if(PlayerHeroData.hasHeroOfID(GameData.singleTon().playerHeroData,tHeroData.heroID))
		{
			PlayerHero tPlayerHeroData = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData,tHeroData.heroID);
			labelName.text = tPlayerHeroData.heroFinalName;
		}
		else
			labelName.text = tHeroData.heroName;
		labelName.color = NounMapper.getColorByQuality(tHeroData.quality);
		// The outline colour is the name colour passed through a factor of 0.8. The talent label
		// below uses the same rule.
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color,0.8f);
		spriteNation.spriteName = NounMapper.getNationNameByID(tHeroData.country);
		
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		spriteHeroIcon.spriteName = tHeroData.imageName;
		
		// The level is shown exactly as passed in; it is not read from player data.
		labelLevel.text = pLevel + "";
		labelTalent.text = tSkillData.skillName;
		labelTalent.color = NounMapper.getColorByQuality(tSkillData.quality);
		labelTalent.effectColor = UsefulMath.getColorByFactor(labelTalent.color,0.8f);
		spriteTalentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		spriteTalentIcon.spriteName = tSkillData.iconName;
		
		// The stats come from pAttribute, not from the prototype, so the caller decides which
		// values are shown.
		labelAP.text = pAttribute.ap.ToString();
		labelDP.text = pAttribute.dp.ToString();
		labelHP.text = pAttribute.hp.ToString();
		labelMP.text = pAttribute.mp.ToString();
		
		labelDescription.text = tHeroData.heroDescription;
		
		labelLeftFunction.text = pLeftStr;
		labelRightFunction.text = pRightStr;
		
		// Hiding the buttons still leaves their captions set above.
		functionButtons.SetActive(pShowFunc);
	}
	
	void clickLeft()
	{
		// The event is raised only if something subscribed. The popup is destroyed either way, so
		// a button always closes it.
		if(leftFunctionEvent != null)
			leftFunctionEvent();
		Destroy(this.gameObject);
	}
	
	void clickRight()
	{
		if(rightFunctionEvent != null)
			rightFunctionEvent();
		Destroy(this.gameObject);
	}
}
