/*
 * Fills one hero cell of a paged table from the player's hero and its prototype. Clicks raise
 * chooseEvent or checkEvent with the cell's table index mIndex.
 */
using UnityEngine;

public class View_HeroMultipleCell : PageTableViewCell {

	public UILabel labelName;
	public UISprite spriteNation;
	public UISprite spriteHeroIcon;	
	public StarSignView starSign;
	public UILabel labelLevel;
	public PositionSignView positionSign;
	public GameObject choosedSign;
	private bool choosed = false;
	
	 public event EventWithIntAndBool chooseEvent;
	 public event EventWithInt checkEvent;
	
	public void configView_HeroMultipleCell(int pHeroID){
		PlayerHero _hero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, pHeroID);
		HeroData _heroPrototype = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, pHeroID);
		labelName.text = _hero.heroFinalName;
		labelName.color = NounMapper.getColorByQuality(_heroPrototype.quality);
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color ,0.8f);
		spriteNation.spriteName = NounMapper.getNationNameByID(_heroPrototype.country);
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		spriteHeroIcon.spriteName = _heroPrototype.imageName;
		starSign.setStarNumber(_heroPrototype.quality);
		labelLevel.text = "LV." + _hero.heroLevel;
		// Only a hero with state 1 is looked up in ArrangeData for its order; any other state
		// passes -1 to the position sign.
		int _positionOrder = -1;
		if(_hero.state == 1){
			ArrangeHero _archHero = ArrangeData.getArrangeHeroByHeroID(_hero.heroID);
			_positionOrder = _archHero.order;
		}
		positionSign.setPositionOrder(_positionOrder);
	}
	
	public void setChoosed(bool pChoosed){
		choosed = pChoosed;
		choosedSign.SetActive(pChoosed);
	}
	
	/// <summary>
	/// Reports the current chosen flag without changing it; only setChoosed updates that flag.
	/// </summary>
	void choose(){
		if(chooseEvent != null){		
			chooseEvent(mIndex, choosed);
		}
	}
	
	void check(){
		if(checkEvent != null){
			checkEvent(mIndex);
		}
	}
}
