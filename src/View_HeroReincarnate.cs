/*
 * Shows the cost and effect of raising one hero's reincarnation level by one.
 * initView_HeroReincarnate stores the hero and its current level, fills the material counts, locks
 * special skill slots and sends a check request. checkFinish then fills the old and new attributes
 * from the reply. executeReincarnate sends the upgrade; executeFinish takes the new level from its
 * reply and repeats the same refresh and check, so everything shown follows the latest level. Item
 * data events refresh only the counts, and material slots open item detail popups through
 * checkMaterial.
 */
using UnityEngine;

public class View_HeroReincarnate : BaseView
{
	public View_ReincarnateMat[] reincarnateMats;
	public UILabel labelReincarnateName;

	public UILabel labelOldAP;
	public UILabel labelOldDP;
	public UILabel labelOldHP;
	public UILabel labelOldMP;

	public UILabel labelNewAP;
	public UILabel labelNewDP;
	public UILabel labelNewHP;
	public UILabel labelNewMP;

	public GameObject[] specialSkillLocks;
	public GameObject specialSkillDetail;
	public GameObject specialSkillLimit;

	public UILabel labelLimit;
	public UILabel labelSkillName;
	public UISprite spriteSkillIcon;
	public UILabel labelSkillDes;

	private int heroID;
	private int reincarnateLevel;

	/// <summary>
	/// Listed in materialIDs in the same order as reincarnateMats and as the four counts filled in
	/// refreshCount.
	/// </summary>
	private const int ReincarnateCardID = 9016001;
	private const int SoldierRuneID = 9013001;
	private const int HeroRuneID = 9014001;
	private const int MasterRuneID = 9015001;
	private int[] materialIDs = new int[4]
	{
		ReincarnateCardID, SoldierRuneID, HeroRuneID, MasterRuneID
	};

	/// <summary>
	/// Indexed by special skill slot, 0 to 2, in checkSpecialSkill.
	/// </summary>
	private string[] specialSkillIcons = new string[3]
	{
		"Skill_1_Bao", "Skill_3_Ji", "Skill_2_Jue"
	};

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.playerItemData, refreshCount);
		GameData.singleTon().registerEvent(CommandName.heroReincarnateCheckData, checkFinish);
		GameData.singleTon().registerEvent(CommandName.heroReincarnateExcuteData, executeFinish);
	}
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerItemData, refreshCount);
		GameData.singleTon().unregisterEvent(CommandName.heroReincarnateCheckData, checkFinish);
		GameData.singleTon().unregisterEvent(CommandName.heroReincarnateExcuteData, executeFinish);
	}
	/// <summary>
	/// Subscribed once in Start rather than in OnEnable, so re-enabling the view does not add
	/// duplicate handlers.
	/// </summary>
	void Start()
	{
		foreach (View_ReincarnateMat mat in reincarnateMats)
		{
			mat.checkEvent += checkMaterial;
		}
	}

	public void initView_HeroReincarnate(int pHeroID)
	{
		heroID = pHeroID;

		PlayerHero playerHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, pHeroID);
		reincarnateLevel = playerHero.reincarnateLevel;

		refreshCount();
		setSpecialSkills();

		checkReincarnate();
	}
	/// <summary>
	/// Reads the requirements for the next level, reincarnateLevel + 1, and compares them with the
	/// player's owned count of each consume item type, looked up with ID 0.
	/// </summary>
	private void refreshCount()
	{
		HeroReincarnate reincarnate = HeroPrototype.getHeroReincarnate(heroID, reincarnateLevel + 1);

		reincarnateMats[0].setCount(PlayerItemData.getPlayerItemByTypeAndID(GameData.singleTon().playerItemData, ConsumeItemType.reincarnateCard, 0).count, reincarnate.reincarnateCard);
		reincarnateMats[1].setCount(PlayerItemData.getPlayerItemByTypeAndID(GameData.singleTon().playerItemData, ConsumeItemType.soldierRune, 0).count, reincarnate.soldierRune);
		reincarnateMats[2].setCount(PlayerItemData.getPlayerItemByTypeAndID(GameData.singleTon().playerItemData, ConsumeItemType.heroRune, 0).count, reincarnate.heroRune);
		reincarnateMats[3].setCount(PlayerItemData.getPlayerItemByTypeAndID(GameData.singleTon().playerItemData, ConsumeItemType.masterRune, 0).count, reincarnate.masterRune);
	}
	/// <summary>
	/// Slot i stays locked while the level is below 2i + 1; for example, at level 3 slots 0 and 1
	/// are open and slot 2 is locked.
	/// </summary>
	private void setSpecialSkills()
	{
		for (int i = 0; i < specialSkillLocks.Length; i++)
		{
			specialSkillLocks[i].SetActive(reincarnateLevel < i * 2 + 1); // lv1,3,5 轉生解鎖
		}
	}

	/// <summary>
	/// The server request takes the hero's heroIndex from the player record, not heroID.
	/// </summary>
	private void checkReincarnate()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroReincarnateCheckData(PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, heroID).heroIndex);
	}
	/// <summary>
	/// Below level 5 the title shows the next level and the hero level it requires; at 5 or above
	/// it shows the full text instead.
	/// </summary>
	private void checkFinish()
	{
		PopViewManager.showWaiting(false);

		if (reincarnateLevel < 5)
		{
			HeroReincarnate reincarnate = HeroPrototype.getHeroReincarnate(heroID, reincarnateLevel + 1);
			labelReincarnateName.text = string.Format(Localization.instance.Get("HeroReincarnate_Name"), reincarnate.requiredHeroLevel, reincarnateLevel + 1);
		}
		else
		{
			labelReincarnateName.text = Localization.instance.Get("HeroReincarnate_Full");
		}

		labelOldAP.text = GameData.singleTon().heroReincarnateCheckData.oldAttribute.ap.ToString();
		labelOldDP.text = GameData.singleTon().heroReincarnateCheckData.oldAttribute.dp.ToString();
		labelOldHP.text = GameData.singleTon().heroReincarnateCheckData.oldAttribute.hp.ToString();
		labelOldMP.text = GameData.singleTon().heroReincarnateCheckData.oldAttribute.mp.ToString();

		labelNewAP.text = GameData.singleTon().heroReincarnateCheckData.newAttribute.ap.ToString();
		labelNewDP.text = GameData.singleTon().heroReincarnateCheckData.newAttribute.dp.ToString();
		labelNewHP.text = GameData.singleTon().heroReincarnateCheckData.newAttribute.hp.ToString();
		labelNewMP.text = GameData.singleTon().heroReincarnateCheckData.newAttribute.mp.ToString();
	}
	private void executeReincarnate()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroReincarnateExcuteData(PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, heroID).heroIndex);
	}
	/// <summary>
	/// The level is updated before refreshCount and setSpecialSkills, because both read
	/// reincarnateLevel. Player data is requested as well, and the check is sent again for the new
	/// level.
	/// </summary>
	private void executeFinish()
	{
		PopViewManager.showWaiting(false);

		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerData);

		reincarnateLevel = GameData.singleTon().heroReincarnateExcuteData.heroReincarnateLevel;
		refreshCount();
		setSpecialSkills();
		checkReincarnate();
	}

	/// <summary>
	/// pIndex is the material slot's own index field and selects from materialIDs. The detail popup
	/// is parented under this view and set 100 units forward in local z.
	/// </summary>
	private void checkMaterial(int pIndex)
	{
		ItemData itemData = ItemPrototype.getItemDataByID(materialIDs[pIndex]);
		BaseView view_ItemDetail = PopViewManager.openView_ItemDetail(itemData.itemName, itemData.itemIcon, itemData.itemDescription, 0);
		view_ItemDetail.transform.parent = this.transform;
		view_ItemDetail.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
	}

	/// <summary>
	/// A slot needs level index * 2 + 1, so slot 2 needs 5; the limit panel shows while the level
	/// is below that. The text comes from the current level's data, not the next level's. Slot 0
	/// shows the critical value, slot 1 the monster skill and slot 2 the counter attack skill. An
	/// index outside 0 to 2 throws when reading specialSkillIcons.
	/// </summary>
	private void checkSpecialSkill(string pIndexStr)
	{
		specialSkillDetail.SetActive(true);
		int index = int.Parse(pIndexStr);
		int requiredLevel = index * 2 + 1;
		specialSkillLimit.SetActive(reincarnateLevel < requiredLevel);
		labelLimit.text = string.Format(Localization.instance.Get("HeroReincarnate_SkillLimit"), requiredLevel);

		spriteSkillIcon.spriteName = specialSkillIcons[index];
		HeroReincarnate reincarnate = HeroPrototype.getHeroReincarnate(heroID, reincarnateLevel);
		if (index == 0)
		{
			labelSkillName.text = Localization.instance.Get("HeroReincarnate_CriticalSkillName");
			labelSkillDes.text = string.Format(Localization.instance.Get("HeroReincarnate_CriticalSkillDes"), reincarnate.criticalValue);
		}
		else if (index == 1)
		{
			SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, reincarnate.monsterSkillID);
			labelSkillName.text = skillData.skillName;
			labelSkillDes.text = skillData.skillDescription;
		}
		else if (index == 2)
		{
			SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, reincarnate.counterAttackSkillID);
			labelSkillName.text = skillData.skillName;
			labelSkillDes.text = skillData.skillDescription;
		}
	}
	private void hideSpecialSkill()
	{
		specialSkillDetail.SetActive(false);
	}
}
