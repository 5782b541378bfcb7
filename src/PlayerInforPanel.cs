/*
 * Fills a player summary panel from GameData's shared playerData and arrangeData. A full refresh
 * runs on init and whenever the playerData event fires. The energyRefreshMessage event copies the
 * refreshed order, energy and refresh time into the shared playerData and updates only those two
 * labels. Both handlers are subscribed only while the panel is enabled. Enabling also sets the
 * icon sprite from the first arranged hero.
 */
using UnityEngine;

public class PlayerInforPanel : MonoBehaviour
{
	public UISprite playerIcon;
	public UILabel playerName;
	public UILabel playerLevel;
	public UILabel playerVIP;
	public UILabel playerExp;
	public UILabel gold;
	public UILabel money;
	public UILabel playerOrder;
	public UILabel playerEnergy;

	public UISlider playerExpBar;

	private PlayerData playerData;
	
	public void init()
	{	
		fillInformation();
	}

	private void fillInformation()
	{
		// Returns without touching any label if either shared data set is missing. A call made
		// before the data arrives leaves the panel unchanged until the playerData event fires.
		if ( GameData.singleTon().arrangeData == null ||
		     GameData.singleTon().playerData == null  )
		{
			return;
		}

		playerData = GameData.singleTon().playerData;

		// The icon shows the hero at arrange order 0, drawn from the hero atlas.
		int tHeroID = ArrangeData.getArrangeHeroByOrder(0).heroId;
		HeroData tHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, tHeroID );
		playerIcon.atlas = ResourceLoader.loadAtlasByItemType( ItemType.hero );
		playerIcon.spriteName = tHeroData.imageName;

		playerName.text = playerData.playerName;
		playerLevel.text = "LV." + playerData.playerLevel;
		playerVIP.text = "VIP " + playerData.vipLevel;
		playerExp.text = playerData.currentExp + "/" + PrestigePrototype.getPrestigeByLevel( playerData.playerLevel );
		gold.text = NounMapper.getShortNumber( playerData.gold );
		money.text = NounMapper.getShortNumber( playerData.money );
		playerOrder.text = playerData.currentOrder + "/" + playerData.maxOrder;
		playerEnergy.text = playerData.currentEnergy + "/" + playerData.maxEnergy;
		// Fill is current exp over the level's requirement; for example, 30 of 120 gives 0.25.
		// Both sides are cast to float so the division is not integer division.
		playerExpBar.sliderValue = (float)playerData.currentExp / (float)PrestigePrototype.getPrestigeByLevel( playerData.playerLevel );
	}

	private void modifyInformation()
	{
		if ( GameData.singleTon().playerData == null )
		{
			return;
		}
		playerData = GameData.singleTon().playerData;
		// These writes go into the shared playerData, so every other reader also sees the
		// refreshed values.
		GameData.singleTon().playerData.currentOrder = GameData.singleTon().energyRefreshMessage.order;
		GameData.singleTon().playerData.currentEnergy = GameData.singleTon().energyRefreshMessage.energy;
		GameData.singleTon().playerData.lastRefreshTime = GameData.singleTon().energyRefreshMessage.lastRefreshTime;
		playerOrder.text = GameData.singleTon().energyRefreshMessage.order + "/" + playerData.maxOrder;
		playerEnergy.text = GameData.singleTon().energyRefreshMessage.energy + "/" + playerData.maxEnergy;
	}
	
	void OnEnable()
	{
		GameData.singleTon().registerEvent( CommandName.playerData, fillInformation );
		GameData.singleTon().registerEvent( CommandName.energyRefreshMessage, modifyInformation );

		if ( GameData.singleTon().arrangeData != null )
		{
			int tHeroID = ArrangeData.getArrangeHeroByOrder(0).heroId;
			HeroData tHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, tHeroID );
			playerIcon.spriteName = tHeroData.imageName;
		}
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent( CommandName.playerData, fillInformation );
		GameData.singleTon().unregisterEvent( CommandName.energyRefreshMessage, modifyInformation );
	}
}
