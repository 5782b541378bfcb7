/*
 * Fills one hero row of a paged list from the player's hero record and the hero prototype: name
 * tinted by quality, nation, icon, stars, level, formation position and a function label chosen by
 * the list type. The two private handlers forward taps to the owning list as the cell's table
 * index, and the list maps that index back into its own data.
 */
using UnityEngine;

public class View_HeroCell : PageTableViewCell
{
	public event EventWithInt chooseEvent;
	public event EventWithInt checkEvent;

	public UILabel labelName;
	public UISprite spriteNation;
	public UISprite spriteHeroIcon;
	public StarSignView starSign;
	public UILabel labelLevel;
	public UILabel labelFunction;
	public PositionSignView positionSign;
	public UIButtonMessage checkButton;
	public GameObject newState;
	public GameObject betterState;

	public void configView_HeroCell(int pHeroID, View_HeroListType pType = View_HeroListType.Normal)
	{
		PlayerHero playerHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, pHeroID);
		HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, pHeroID);

		labelName.text = playerHero.heroFinalName;
		labelName.color = NounMapper.getColorByQuality(heroData.quality);
		// The outline colour comes from the quality colour with a factor of 0.8, so it keeps the
		// same hue.
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color, 0.8f);
		
		spriteNation.spriteName = NounMapper.getNationNameByID(heroData.country);
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		spriteHeroIcon.spriteName = heroData.imageName;
		starSign.setStarNumber(heroData.quality);
		labelLevel.text = "LV." + playerHero.heroLevel.ToString();

		// Only heroes in state 1 are looked up in ArrangeData; every other hero passes -1 to the
		// position sign.
		int order = -1;
		if (playerHero.state == 1)
		{
			order = ArrangeData.getArrangeHeroByHeroID(playerHero.heroID).order;
		}
		positionSign.setPositionOrder(order);

		// The label key does not match the type name: Normal uses the Impart key and Impart uses
		// the Choose key. An enum value not listed here leaves the label text from the freshly
		// instantiated prefab.
		switch (pType)
		{
		case View_HeroListType.Normal:
			labelFunction.text = Localization.instance.Get("HeroList_Impart");
			break;
		case View_HeroListType.Impart:
			labelFunction.text = Localization.instance.Get("HeroList_Choose");
			break;
		case View_HeroListType.Change:
			labelFunction.text = Localization.instance.Get("HeroList_Change");
			break;
		case View_HeroListType.Join:
			labelFunction.text = Localization.instance.Get("HeroList_Join");
			break;
		}

		if (pType == View_HeroListType.Normal)
		{
			checkButton.enabled = true;
		}
		else
		{
			checkButton.enabled = true;
		}
	}
	public void enableStateBetter(bool pEnabled)
	{
		betterState.SetActive(pEnabled);
	}
	public void enableStateNew(bool pEnabled)
	{
		newState.SetActive(pEnabled);
	}

	/// <summary>
	/// Raises mIndex, inherited from PageTableViewCell, rather than a hero ID, so listeners must
	/// index their own list with it.
	/// </summary>
	private void choose()
	{
		if (chooseEvent != null)
		{
			chooseEvent(mIndex);
		}
	}
	private void check()
	{
		if (checkEvent != null)
		{
			checkEvent(mIndex);
		}
	}
}
