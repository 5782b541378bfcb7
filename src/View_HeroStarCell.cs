/*
 * One selectable entry in the mantra feeding tables, showing a hero's name, icon, soul marker and
 * a remaining count. configView_HeroStarCell sets the hero and kind, then resetNumber sets the
 * count to 1 for a hero or to the player's soul count for a soul. Each click decrements the count
 * and reports the cell's mIndex through clickEvent, masking the cell at zero. setEmpty zeroes the
 * count for one-click recycling.
 */
using UnityEngine;

public class View_HeroStarCell : OWTableViewCell {
	public UILabel labelName;
	public UISprite spriteHeroIcon;
	public UILabel labelCount;
	public GameObject soulSign;
	public GameObject mask;
	private int heroID;
	private int count;
	private bool isSoul;
	
	public void configView_HeroStarCell(int pHeroID, bool pIsSoul)
	{
		heroID = pHeroID;
		
		HeroData tHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,heroID);
		
		labelName.text = tHeroData.heroName;
		labelName.color = NounMapper.getColorByQuality(tHeroData.quality);
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color,0.8f);
		
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		spriteHeroIcon.spriteName = tHeroData.imageName;
		
		// Stored so resetNumber knows whether to read a soul count.
		isSoul = pIsSoul;
		soulSign.SetActive(pIsSoul);
		resetNumber();
	}
	
	public event EventWithInt clickEvent;
	
	public void setEmpty()
	{
		// Zeroing the count blocks further clicks, and the mask is shown.
		count = 0;
		labelCount.text = count.ToString();
		mask.SetActive(true);
	}
	
	public void resetNumber()
	{
		if(isSoul)
		{
			PlayerHeroSoul tsoul = PlayerHeroSoulData.getPlayerHeroSoulByID(GameData.singleTon().playerHeroSoulData, heroID);
			count = tsoul.soulCount;
		}
		else
			count = 1;
		mask.SetActive(false);
		labelCount.text = count.ToString();
	}
	
	//click event
	void click()
	{
		// A cell at zero ignores clicks and raises no event.
		if(count <= 0)
			return;
		
		count --;
		if(count == 0)
		{
			mask.SetActive(true);
		}
		labelCount.text = count.ToString();
		if(clickEvent != null)
			clickEvent(mIndex);
	}
}
