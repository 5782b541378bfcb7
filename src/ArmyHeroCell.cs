/*
 * Fills a hero list cell from two sources for one hero ID: the player's hero record and the hero
 * prototype. When the cell is picked, it raises chooseEvent with its own index.
 */
using UnityEngine;

public class ArmyHeroCell : MonoBehaviour
{
	public int index;
	
    public event EventWithInt chooseEvent;

    public UILabel labelName;
    public UISprite spriteHeroIcon;
    public UILabel labelLevel;
    public UISlider sliderExp;

    public void configArmyHeroCell(int pHeroID)
    {
        PlayerHero playerHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, pHeroID);
        HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, pHeroID);

        // Experience needed at the hero's current level, read through the prototype's exp table
        // ID. It is the denominator of the experience slider below.
        int currentLevelExp = ExpPrototype.getExpByIDAndLevel(heroData.expID, playerHero.heroLevel);

        labelName.text = playerHero.heroFinalName;
        labelName.color = NounMapper.getColorByQuality(heroData.quality);
        labelName.effectColor = UsefulMath.getColorByFactor(labelName.color, 0.8f);

        spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
        spriteHeroIcon.spriteName = heroData.imageName;

        labelLevel.text = "Lv." + playerHero.heroLevel;

        // A zero requirement would divide by zero, so the bar is shown empty. Otherwise exp 30 of
        // 120 gives 0.25.
        if (currentLevelExp == 0)
        {
            sliderExp.sliderValue = 0;
        }
        else
        {
            sliderExp.sliderValue = (float)playerHero.exp / (float)currentLevelExp;
        }
    }

    private void choose()
    {
        if (chooseEvent != null)
        {
            chooseEvent(index);
        }
    }
}
