/*
 * Shows one hero at a time from a list of hero IDs built on init, with a 3D model, stats,
 * relations, equipment and skill slots, and tabs for details, relations, training and
 * reincarnation. fillHero is the shared refresh path: it runs on init, on each left or right
 * swipe, and whenever the arrangeData event fires, and rebuilds the model, information panel,
 * equipment and skills for heroIDs[currentIndex]; fillHeroInformation alone runs on
 * playerHeroData. Slot clicks open popup views whose choose events send add or change requests and
 * whose close events restore swiping. The isTraining and isReincarnating flags, set by chooseTab,
 * decide whether swiping is allowed and whether the train view and tables are refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class View_HeroShow : BaseView
{
	public View_HeroTrain heroTrainView;
	public View_HeroReincarnate heroReincarnateView;
	
	// Part - Hero information
	public GameObject improveGuide;
	public UILabel labelName;
	public UISprite spriteNation;
	public StarSignView starSign;
	public UISprite spriteHeroIcon;
	public UILabel labelLevel;
	public UILabel labelTalent;
	public UISprite spriteTalentIcon;
	public UILabel labelAP;
	public UILabel labelDP;
	public UILabel labelHP;
	public UILabel labelMP;
	public UILabel labelEXP;
	public UISlider sliderEXP;
	public UILabel labelDescription;
	public UILabel labelPower;
	public GameObject[] reincarnateSigns;
	public PositionSignView positionSign;
	
	public UIButtonMessage trainButton;
	public UIButtonMessage reincarnateButton;
	
	public TabView tabView;

	public UILabel[] relationNameLabels;
	public UILabel[] relationDetailLabels;
	public Transform heroTrans;

	public GameObject heroDetailPart;
	public GameObject relationPart;
	public GameObject heroTrainPart;
	public GameObject heroReincarnatePart;
	public GameObject heroPowerPart;
	
	public GameObject heroReincarnateSign;
	public GameObject swipeHeroSign;
	
	// Part - Equipments and skills
	public GameObject equipmentTable;
	public GameObject skillTable;
	public EquipmentSlot[] equipmentSlots;
	public SkillSlot[] skillSlots;
	
	public GameObject[] equipGuides;
	
	
	public TweenColor swipeTip;
	
	
	/// <summary>
	/// Root of the loaded hero model; createHeroModel destroys and replaces it, and Update rotates
	/// it.
	/// </summary>
	private Transform curHeroTrans;
	
	/// <summary>
	/// IDs of the heroes that can be swiped through, filled once in initView_HeroShow; currentIndex
	/// points into it.
	/// </summary>
	private List<int> heroIDs;
	
	private int currentIndex;
	/// <summary>
	/// Arrange order of the current hero, or -1 when it is not in battle; passed to positionSign.
	/// </summary>
	private int currentOrder;
	/// <summary>
	/// Gate for swipeToChangeHero; cleared while a slot popup is open or on tabs 2 and 3, and
	/// restored on close only when neither of those tabs is active.
	/// </summary>
	private bool enableSwipe = true;
	
	private List<long> equipmentIndexes;
	private int curEquipmentSlot;
	/// <summary>
	/// Slot clicked while empty, remembered until a choice reaches sendAddEquipment, which copies
	/// it into curEquipmentSlot.
	/// </summary>
	private int equipmentAddSlot;
	
	private List<long> skillIndexes;
	private int curSkillSlot;
	/// <summary>
	/// Same role as equipmentAddSlot, for skill slots and sendAddSkill.
	/// </summary>
	private int skillAddSlot;
		
	/// <summary>
	/// True when the shown hero's state is 1; chooseTab re-shows the equipment and skill tables
	/// only in that case.
	/// </summary>
	private bool isCurrentHeroInBattle;
	
	/// <summary>
	/// Set by chooseTab for tabs 2 and 3; they keep the train view from being reset on refresh,
	/// keep the tables hidden during reincarnation, and decide whether swiping comes back after a
	/// popup closes.
	/// </summary>
	private bool isTraining;
	private bool isReincarnating;
	
	/// <summary>
	/// Each subscription made here is undone in OnDisable, so the view reacts to swipes and data
	/// events only while active.
	/// </summary>
	void OnEnable ()
	{
		FingerGestures.OnSwipe += swipeToChangeHero;
		GameData.singleTon().registerEvent(CommandName.arrangeData, fillHero);
		GameData.singleTon().registerEvent(CommandName.playerHeroData, fillHeroInformation);	
	}
	
	void OnDisable()
	{
		FingerGestures.OnSwipe -= swipeToChangeHero;
		GameData.singleTon().unregisterEvent(CommandName.arrangeData, fillHero);
		GameData.singleTon().unregisterEvent(CommandName.playerHeroData, fillHeroInformation);
	}
	
	bool isRotatingHero = false;
	
	/// <summary>
	/// While isRotatingHero is set, spins the model about its vertical axis at 80 degrees per
	/// second, independent of frame rate.
	/// </summary>
	void Update ()
	{
		if (isRotatingHero) {
			curHeroTrans.Rotate(0, Time.deltaTime * 80, 0);
		}
	}
	
	/// <summary>
	/// Must run before the view is used: heroIDs is built here, and every fill method indexes it
	/// with currentIndex, so pCurIndex has to be a valid position in the list built for pType.
	/// </summary>
	public void initView_HeroShow (int pCurIndex, View_HeroShowType pType = View_HeroShowType.All)
	{
		base.initView ();
		transform.localPosition = new Vector3 (0, 0, -2500);
		
		tabView.chooseEvent += chooseTab;
		tabView.setChoosedTab (0, false);
		
		heroIDs = new List<int>();
		// The quick-link flag is consumed here, so the improve guide shows only on the first open
		// after it was set.
		if (GameData.singleTon().isFromQuickLink == true) {
			GameData.singleTon().isFromQuickLink = false;
			showImproveGuide();
		}
		
		if (pType == View_HeroShowType.All) {
			foreach (PlayerHero playerHero in GameData.singleTon().playerHeroData.playerHeroes) {
				heroIDs.Add(playerHero.heroID);
			}
		} else if (pType == View_HeroShowType.Army) {
			// Army mode lists arranged heroes by seat order, from 0 up to the taken seat count
			// minus one.
			for (int i = 0; i < ArrangeData.getTakenSeatCount(); i++) {
				heroIDs.Add(ArrangeData.getArrangeHeroByOrder(i).heroId);
			}
		}		
		
		// Each slot learns its own index so its click event can report which slot was hit.
		for (int i = 0; i < equipmentSlots.Length; i++) {
			equipmentSlots[i].clickSlotEvent += clickEquipmentSlot;
			equipmentSlots[i].index = i;
		}
		
		for (int i = 0; i < skillSlots.Length; i++) {
			skillSlots[i].clickSlotEvent += clickSkillSlot;
			skillSlots[i].index = i;
		}
		
		// UIButtonMessage calls the named method on its target: when training is unlocked the
		// button switches tabs through the tab view's chooseTab, otherwise it calls showTrainLimit
		// on this view. The reincarnate button below follows the same rule.
		if (GameLimit.isLimitReleased(FunctionLimit.heroTrain) == true) {
			trainButton.target = tabView.gameObject;
			trainButton.functionName = "chooseTab";
		} else {
			trainButton.target = gameObject;
			trainButton.functionName = "showTrainLimit";	
		}
		
		if (GameLimit.isLimitReleased(FunctionLimit.heroReincarnate) == true) {
			reincarnateButton.target = tabView.gameObject;
			reincarnateButton.functionName = "chooseTab";
		} else {
			reincarnateButton.target = gameObject;
			reincarnateButton.functionName = "showReincarnateLimit";	
		}
		
		
		// currentIndex must be set before fillHero, which reads heroIDs[currentIndex].
		currentIndex = pCurIndex;
		fillHero();
		
		// A non-negative equipSlot asks for equipment guides; showEquipGuides resets it to -1 so
		// they appear once.
		if (GameData.singleTon().equipSlot >= 0) {
			showEquipGuides(true);
		}
		
		// Starts the repeating swipe hint; closeView stops it by the same name.
		StartCoroutine("autoSwipeTip");
	}
	
	public override void closeView ()
	{
		StopCoroutine("autoSwipeTip");
		base.closeView();
	}
	
	private void showImproveGuide ()
	{
		improveGuide.SetActive(true);
	}
	
	private void hideImproveGuide ()
	{
		improveGuide.SetActive(false);
	}
	
	/// <summary>
	/// Loops every seven seconds: waits 5, runs the tween for 2, then stops it, resets the label to
	/// yellow and starts a fresh copy of itself.
	/// </summary>
	IEnumerator autoSwipeTip()
	{
		yield return new WaitForSeconds(5);
		swipeTip.enabled = true;
		yield return new WaitForSeconds(2);
		swipeTip.enabled = false;
		swipeTip.GetComponent<UILabel>().color = Color.yellow;
		
		StartCoroutine("autoSwipeTip");
	}
	
	/// <summary>
	/// Hides every guide first; when asked to show, turns on the guide at index equipSlot, also
	/// guide 4 for any slot of 3 or above, then clears equipSlot to -1. For example equipSlot 3
	/// shows guides 3 and 4.
	/// </summary>
	private void showEquipGuides (bool pShow)
	{
		foreach (GameObject go in equipGuides) go.SetActive(false);
		
		if (pShow == true) {
			equipGuides[GameData.singleTon().equipSlot].SetActive(true);
			if (GameData.singleTon().equipSlot >= 3) equipGuides[4].SetActive(true);
			GameData.singleTon().equipSlot = -1;
		}
	}
	
	/// <summary>
	/// The string must hold an integer; int.Parse throws otherwise.
	/// </summary>
	private void chooseTabByStr (string pIndexStr)
	{
		tabView.setChoosedTab(int.Parse(pIndexStr), false);
		hideImproveGuide();
	}
	
	/// <summary>
	/// Every branch sets all four panel states plus the swipe and mode flags, so no panel from the
	/// previous tab stays visible; an index outside 0 to 3 changes nothing.
	/// </summary>
	private void chooseTab (int pIndex)
	{
		if (pIndex == 0) {
			// 英雄详情
			enableSwipe = true;
			heroDetailPart.SetActive(true);
			relationPart.SetActive(false);
			heroTrainPart.SetActive(false);
			heroReincarnatePart.SetActive(false);
			
			swipeHeroSign.SetActive(true);
			// Re-shown only for a hero in battle, since fillHeroInformation hides them otherwise.
			if (isCurrentHeroInBattle == true) {
				equipmentTable.SetActive(true);
				skillTable.SetActive(true);
			}
			
			isTraining = false;
			isReincarnating = false;
		} else if (pIndex == 1) {
			// 英雄羁绊
			enableSwipe = true;
			heroDetailPart.SetActive(true);
			relationPart.SetActive(true);
			heroTrainPart.SetActive(false);
			heroReincarnatePart.SetActive(false);

			swipeHeroSign.SetActive(true);
			if (isCurrentHeroInBattle == true) {
				equipmentTable.SetActive(true);
				skillTable.SetActive(true);
			}
			
			isTraining = false;
			isReincarnating = false;
		} else if (pIndex == 2) {
			// 英雄训练
			enableSwipe = false;
			heroDetailPart.SetActive(false);
			relationPart.SetActive(false);
			heroTrainPart.SetActive(true);
			heroReincarnatePart.SetActive(false);
			
			swipeHeroSign.SetActive(true);
			if (isCurrentHeroInBattle == true) {
				equipmentTable.SetActive(true);
				skillTable.SetActive(true);
			}
			
			isTraining = true;
			isReincarnating = false;
		} else if (pIndex == 3) {
			// 英雄转生
			heroReincarnateView.initView_HeroReincarnate(heroIDs[currentIndex]);
			
			// The reincarnate view was just initialised for the current hero; swiping is then
			// blocked, so the hero cannot change while this tab is open.
			enableSwipe = false;
			heroDetailPart.SetActive(false);
			relationPart.SetActive(false);
			heroTrainPart.SetActive(false);
			heroReincarnatePart.SetActive(true);
			
			swipeHeroSign.SetActive(false);
			if (isCurrentHeroInBattle == true) {
				equipmentTable.SetActive(false);
				skillTable.SetActive(false);
			}
			
			isTraining = false;
			isReincarnating = true;
		}

	}
	
	private void showTrainLimit ()
	{
		PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.heroTrain));
	}
	
	private void showReincarnateLimit ()
	{
		PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.heroReincarnate));
	}
	
	/// <summary>
	/// Starts by hiding the waiting popup that the send methods open, then rebuilds every part for
	/// heroIDs[currentIndex].
	/// </summary>
	private void fillHero ()
	{
		PopViewManager.showWaiting(false);
		
		// While the training tab is open, the train view keeps its state instead of being reset
		// for the hero.
		if (isTraining == false) {
			heroTrainView.initView_HeroTrain(heroIDs[currentIndex]);
		}

		createHeroModel();
		fillHeroInformation();
		fillEquipments();
		fillSkills();
	}

	/// <summary>
	/// Destroys the previous model, loads the one for the prototype's modelID, parents it under
	/// heroTrans and resets its local position, rotation and scale so it sits at the anchor.
	/// </summary>
	private void createHeroModel ()
	{
		if (curHeroTrans != null) {
			Destroy(curHeroTrans.gameObject);	
		}
		
		HeroData heroData = HeroPrototype.getHeroPrototype (GameData.singleTon().heroPrototype, heroIDs[currentIndex]);
		
		int modelID = heroData.modelID;
		
		GameObject heroModel = ResourceLoader.loadCharacterModel(modelID, false);
		
		heroModel.GetComponent<HeroStandBy>().init();
		
		curHeroTrans = heroModel.transform;
		
		curHeroTrans.parent = heroTrans;
		curHeroTrans.localPosition = Vector3.zero;
		curHeroTrans.localRotation = Quaternion.Euler(0, 0, 0);
		curHeroTrans.localScale = Vector3.one;
		
		heroModel.GetComponent<HeroStandBy>().changeLayerTo(20);
	}
	
	/// <summary>
	/// Arranged heroes (state 1) show their final attributes and power; others show base
	/// attributes, no power and order -1.
	/// </summary>
	private void fillHeroInformation ()
	{
		// 读取数据
		HeroData heroData = HeroPrototype.getHeroPrototype (GameData.singleTon().heroPrototype, heroIDs[currentIndex]);
		SkillData skillData = SkillPrototype.getSkillPrototype (GameData.singleTon().skillPrototype, heroData.talentSkillID);
		PlayerHero playerHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, heroIDs[currentIndex]);
		
		HeroAttribute heroAttribute = playerHero.baseAttribute;
		
		// Quality 4 or higher gets a fourth tab, the reincarnate tab at index 3; lower qualities
		// get three.
		tabView.setTabNumber(heroData.quality >= 4 ? 4 : 3);
		isCurrentHeroInBattle = playerHero.state == 1;
		
		if (playerHero.state == 1) {
			ArrangeHero arrangeHero = ArrangeData.getArrangeHeroByHeroID(heroIDs[currentIndex]);
			heroAttribute = arrangeHero.finalAttribute;
			labelPower.text = arrangeHero.power.ToString();
			
			currentOrder = arrangeHero.order;
			heroPowerPart.SetActive(true);

			positionSign.gameObject.SetActive(true);
			
			// Skipped on the reincarnate tab so the tables it hid stay hidden.
			if (isReincarnating == false) {
				equipmentTable.SetActive(true);
				skillTable.SetActive(true);
			}
		} else {
			currentOrder = -1;
			heroPowerPart.SetActive(false);
			
			positionSign.gameObject.SetActive(false);
			if (isReincarnating == false) {
				equipmentTable.SetActive(false);
				skillTable.SetActive(false);
			}
		}
		
		heroReincarnateSign.SetActive(false);
		// Shows the first reincarnateLevel signs; for level 2, signs 0 and 1 are on and the rest
		// off.
		for (int i = 0; i < reincarnateSigns.Length; i++) {
			reincarnateSigns[i].SetActive(false);
			if (i < playerHero.reincarnateLevel) reincarnateSigns[i].SetActive(true);
		}
		
		int expMaxValue =  ExpPrototype.getExpByIDAndLevel(heroData.expID, playerHero.heroLevel);
		
		// 设置界面
		labelName.text = playerHero.heroFinalName;
		labelName.color = NounMapper.getColorByQuality(heroData.quality);
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color,0.8f);
		spriteNation.spriteName = NounMapper.getNationNameByID(heroData.country);
		starSign.setStarNumber(heroData.quality);
		
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		spriteHeroIcon.spriteName = heroData.imageName;
		labelLevel.text = "LV." + playerHero.heroLevel;
		labelTalent.text = skillData.skillName;
		labelTalent.color = NounMapper.getColorByQuality(skillData.quality);
		labelTalent.effectColor = UsefulMath.getColorByFactor(labelTalent.color,0.8f);
		spriteTalentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		spriteTalentIcon.spriteName = skillData.iconName;
		labelAP.text = heroAttribute.ap.ToString();
		labelDP.text = heroAttribute.dp.ToString();
		labelHP.text = heroAttribute.hp.ToString();
		labelMP.text = heroAttribute.mp.ToString();
		labelEXP.text = playerHero.exp + "/" + expMaxValue;
		
		// Guards the division: a max of 0 gives an empty bar; otherwise exp 30 of 120 gives 0.25.
		if (expMaxValue == 0) {
			sliderEXP.sliderValue = 0;
		} else {
			sliderEXP.sliderValue = (float)(playerHero.exp) / (float)(expMaxValue);
		}
		
		labelDescription.text = heroData.heroDescription;
		positionSign.setPositionOrder(currentOrder);
		
		// 设置羁绊
		if (heroData.relationships == null) {
			// With no relationships, every relation row is hidden and the method returns; the
			// fields above are already filled.
			for (int i = 0; i < relationNameLabels.Length; i++) {
				relationNameLabels[i].gameObject.SetActive(false);
				relationDetailLabels[i].gameObject.SetActive(false);
			}
			return;
		}
		
		// Active relations are inserted at the front and inactive ones appended, so active rows
		// come first; with relations A inactive, B active, C active the list ends as C, B, A.
		List<RelationItem> relationItems = new List<RelationItem>();
		
		foreach (HeroRelationship relation in heroData.relationships) {
			bool isActive = false;
			
			// A relation counts as active only for an arranged hero whose relationIDs contain its
			// ID.
			if (playerHero.state == 1) {
				ArrangeHero arrangeHero = ArrangeData.getArrangeHeroByHeroID(heroIDs[currentIndex]);
				foreach (int relationID in arrangeHero.relationIDs) {
					if (relation.relationID == relationID) {
						isActive = true;
						break;
					}
				}
			}
			
			if (isActive == false) {
				RelationItem relationItem = new RelationItem();
				relationItem.isActive = isActive;
				relationItem.relationID = relation.relationID;
				
				relationItems.Add(relationItem);
			} else {
				RelationItem relationItem = new RelationItem();
				relationItem.isActive = isActive;
				relationItem.relationID = relation.relationID;
				
				relationItems.Insert(0, relationItem);
			}
		}
		
		string tempColorCode = string.Empty;
		
		// Only as many relations as there are name labels are shown, and surplus labels are
		// hidden. Both label arrays share the index, so relationDetailLabels must be at least as
		// long as relationNameLabels.
		for (int i = 0; i < relationNameLabels.Length; i++) {
			if (i < relationItems.Count) {
				RelationItem relationItem = relationItems[i];
				RelationshipData relationData = RelationshipPrototype.getRelationshipPrototypeByID(GameData.singleTon().relationshipPrototype, relationItem.relationID);
				relationNameLabels[i].gameObject.SetActive(true);
				
				// Active relations use one NGUI color tag and a yellow name, inactive ones another
				// tag and a grey name; the detail text puts the tag before the name.
				if (relationItem.isActive == true) {
					tempColorCode = "[00FF00]";
					relationNameLabels[i].color = Color.yellow;
				} else {
					tempColorCode = "[FF0000]";
					relationNameLabels[i].color = new Color(0.5f, 0.5f, 0.5f);
				}
				
				relationNameLabels[i].gameObject.SetActive(true);
				relationDetailLabels[i].gameObject.SetActive(true);
				
				relationNameLabels[i].text = relationData.relationName;
				relationDetailLabels[i].text = tempColorCode + relationData.relationName + "[7F7F7F]:" + relationData.relationDescription;
			} else {
				relationNameLabels[i].gameObject.SetActive(false);
				relationDetailLabels[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Slots are cleared and refilled from the hero's equipment, each piece going to the slot whose
	/// index equals its prototype equipmentType. A null list returns before clearing, leaving the
	/// slots and equipmentIndexes as they were.
	/// </summary>
	private void fillEquipments ()
	{
		List<PlayerEquipment> playerEquipments = ArrangeData.getEquipmentsOfHeroID(heroIDs[currentIndex]);
		
		if (playerEquipments == null) {
			return;
		}
		
		equipmentIndexes = new List<long>();
		foreach (PlayerEquipment pe in playerEquipments) {
			equipmentIndexes.Add(pe.equipmentIndex);
		}
		
		for (int i = 0; i < equipmentSlots.Length; i++) {
			equipmentSlots[i].clearData();	
		}
		
		for (int i = 0; i < playerEquipments.Count; i++) {
			PlayerEquipment pe = playerEquipments[i];
			EquipmentData ed = EquipmentPrototype.getEquipmentPrototype (GameData.singleTon().equipmentPrototype, pe.equipmentID);
			
			equipmentSlots[ed.equipmentType].fillEquipment(playerEquipments[i]);
		}
	}
	
	
	
	/// <summary>
	/// Same pattern as fillEquipments, but each skill goes into the slot given by its order.
	/// </summary>
	private void fillSkills ()
	{
		List<PlayerSkill> playerSkills = ArrangeData.getSkillsOfHeroID(heroIDs[currentIndex]);
		
		if (playerSkills == null) {
			return;
		}
		
		skillIndexes = new List<long>();
		foreach (PlayerSkill pe in playerSkills) {
			skillIndexes.Add(pe.skillIndex);
		}
		
		for (int i = 0; i < skillSlots.Length; i++) {
			skillSlots[i].clearData();	
		}
		
		for (int i = 0; i < playerSkills.Count; i++) {
			PlayerSkill ps = playerSkills[i];
			
			skillSlots[ps.order].fillSkill(playerSkills[i]);
		}
	}
	
	// 装备相关的接口
	
	private void sendAddEquipment (long pEquipIndex)
	{
		// Handler for the list's choose event: the slot picked in clickEquipmentSlot becomes the
		// current slot before the add request goes out with the hero ID and chosen equipment
		// index.
		curEquipmentSlot = equipmentAddSlot;
		
		PopViewManager.showWaiting(true);
		EquipmentDataRequester.requestEquipmentAddData(heroIDs[currentIndex], pEquipIndex);
	}
	
	private void sendChangeEquipment (long pEquipIndex)
	{
		PopViewManager.showWaiting(true);
		// Sends the hero ID, the equipment index now in the current slot and the newly chosen one.
		EquipmentDataRequester.requestEquipmentChangeData(heroIDs[currentIndex], equipmentSlots[curEquipmentSlot].equipmentIndex, pEquipIndex);
	}
	
	/// <summary>
	/// Unmarks all equipment slots; clickSkillSlot calls it so only one kind of slot looks chosen.
	/// </summary>
	public void clearEquipmentSlots ()
	{
		foreach (EquipmentSlot slot in equipmentSlots) {
			slot.setChoosed(false);	
		}
	}
	
	private void clickEquipmentSlotFirst ()
	{
		clickEquipmentSlot(0);
	}
	
	/// <summary>
	/// Swiping is blocked while the popup is open and restored by closeEquipment. An empty slot
	/// (equipmentIndex -1) opens the list to add to it; a filled one opens its detail view, whose
	/// left button opens the change list and right button the improve view.
	/// </summary>
	private void clickEquipmentSlot (int pIndex)
	{
		enableSwipe = false;
		
		showEquipGuides(false);
		
		clearSkillSlots();
		
		if (equipmentSlots[pIndex].equipmentIndex == -1) {
			equipmentAddSlot = pIndex;
			
			View_EquipmentList equipmentView = PopViewManager.openView_EquipmentList(pIndex, View_EquipmentListType.Choose);
			// Each popup is placed at this view's z minus 100.
			equipmentView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
			equipmentView.chooseEvent += sendAddEquipment;
			equipmentView.closeEvent += closeEquipment;
			
			// Guide
			if (GuideMananger.Instance.Enabled == true) {
				// While the guide is on, the list view becomes its action target; closeEquipment
				// hands it back to this view.
				GuideMananger.Instance.ActionTarget = equipmentView.gameObject;
			}
		} else {
			curEquipmentSlot = pIndex;
			clearEquipmentSlots();
			
			PlayerEquipment playerEquipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData, equipmentSlots[curEquipmentSlot].equipmentIndex);
			
			View_EquipmentDetail detailView = PopViewManager.openView_EquipmentDetail(playerEquipment.equipmentID, playerEquipment.equipmentLevel, playerEquipment.refineLevel, playerEquipment.consumeMoney, Localization.instance.Get("EquipmentList_Change"), Localization.instance.Get("EquipmentList_Improve"), true, true);
			detailView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
			detailView.leftFunctionEvent += openEquipment;
			detailView.rightFunctionEvent += openImproveEquipment;
			detailView.closeEvent += closeEquipment;
		}
	}
	
	private void openImproveEquipment ()
	{
		// When enhancing is locked only the message shows, so swiping is restored here because no
		// popup will close to do it.
		if (GameLimit.isLimitReleased(FunctionLimit.equipmentEnhance) == false) {
			PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.equipmentEnhance));
			enableSwipe = !isTraining && !isReincarnating;
			return;
		}

		View_EquipmentImprove improveView = PopViewManager.openView_EquipmentImprove(equipmentSlots[curEquipmentSlot].equipmentIndex);
		improveView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
		improveView.closeEvent += closeEquipment;
	}
	
	private void openEquipment ()
	{
		// Reopens the list for the same slot with the current equipment index, and routes the
		// choice to sendChangeEquipment.
		View_EquipmentList equipmentView = PopViewManager.openView_EquipmentList(curEquipmentSlot, View_EquipmentListType.Choose, equipmentSlots[curEquipmentSlot].equipmentIndex);
		equipmentView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
		equipmentView.chooseEvent += sendChangeEquipment;
		equipmentView.closeEvent += closeEquipment;
	}
	
	private void closeEquipment ()
	{
		// Swiping returns only on tabs 0 and 1; tabs 2 and 3 keep it off.
		enableSwipe = !isTraining && !isReincarnating;
		
		if (GuideMananger.Instance.Enabled == true) {
			GuideMananger.Instance.ActionTarget = gameObject;
			GuideMananger.Instance.ShowGuide();
		}
	}
	
	// 技能相关的接口
	private void sendAddSkill (long pSkillIndex)
	{
		// Like sendAddEquipment, but the slot index is also sent, since skills are placed by
		// order.
		curSkillSlot = skillAddSlot;
		
		PopViewManager.showWaiting(true);
		SkillDataRequester.requestSkillAddData(heroIDs[currentIndex], pSkillIndex, curSkillSlot);
	}
	
	private void sendChangeSkill (long pSkillIndex)
	{
		PopViewManager.showWaiting(true);
		SkillDataRequester.requestSkillChangeData(heroIDs[currentIndex], pSkillIndex, curSkillSlot);
	}
	
	public void clearSkillSlots ()
	{
		foreach (SkillSlot slot in skillSlots) {
			slot.setChoosed(false);	
		}
	}
	
	/// <summary>
	/// Mirrors clickEquipmentSlot. The IDs of skills in the other filled slots go to the list view,
	/// or null when there are none.
	/// </summary>
	private void clickSkillSlot (int pIndex)
	{
		enableSwipe = false;
		
		showEquipGuides(false);
		
		clearEquipmentSlots();
		
		if (skillSlots[pIndex].skillIndex == -1) {
			skillAddSlot = pIndex;
			
			List<int> skillIDs = new List<int>();
			for (int i = 0; i < skillSlots.Length; i++) {
				if (i != skillAddSlot && skillSlots[i].skillIndex != -1) {
					PlayerSkill playerSkill = PlayerSkillData.getPlayerSkillData(skillSlots[i].skillIndex);
					
					skillIDs.Add(playerSkill.skillID);
				}
			}
			
			View_SkillList skillView = PopViewManager.openView_SkillList(-1, View_SkillListType.Choose, 0, skillIDs.Count > 0 ? skillIDs : null);
			skillView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
			skillView.chooseEvent += sendAddSkill;
			skillView.closeEvent += closeSkill;
		} else {
			curSkillSlot = pIndex;
			clearSkillSlots();
			
			PlayerSkill playerSkill = PlayerSkillData.getPlayerSkillData(skillSlots[curSkillSlot].skillIndex);
			
			View_SkillDetail detailView = PopViewManager.openView_SkillDetail(playerSkill.skillID, playerSkill.skillLevel, Localization.instance.Get("SkillList_Change"), Localization.instance.Get("SkillList_Improve"), !(curSkillSlot == 0), true);
			detailView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
			detailView.leftFunctionEvent += openSkill;
			detailView.rightFunctionEvent += openImproveSkill;
			detailView.closeEvent += closeSkill;
		}
	}
	
	private void openImproveSkill ()
	{
		if (GameLimit.isLimitReleased(FunctionLimit.skillUpgrade) == false) {
			PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.skillUpgrade));
			enableSwipe = !isTraining && !isReincarnating;
			return;
		}
		
		View_SkillUpgrade improveView = PopViewManager.openView_SkillUpgrade(skillSlots[curSkillSlot].skillIndex);
		improveView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
		improveView.closeEvent += closeSkill;
	}
	
	private void openSkill ()
	{
		List<int> skillIDs = new List<int>();
		for (int i = 0; i < skillSlots.Length; i++) {
			// Skips the current slot when collecting IDs; the list gets the current skill index
			// and its choice goes to sendChangeSkill.
			if (i != curSkillSlot && skillSlots[i].skillIndex != -1) {
				PlayerSkill playerSkill = PlayerSkillData.getPlayerSkillData(skillSlots[i].skillIndex);
				
				skillIDs.Add(playerSkill.skillID);
			}
		}
		
		View_SkillList skillView = PopViewManager.openView_SkillList(-1, View_SkillListType.Choose, skillSlots[curSkillSlot].skillIndex, skillIDs.Count > 0 ? skillIDs : null);
		skillView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
		skillView.chooseEvent += sendChangeSkill;
		skillView.closeEvent += closeSkill;
	}
	
	private void closeSkill ()
	{
		enableSwipe = !isTraining && !isReincarnating;
	}
	
	/// <summary>
	/// Ignored when enableSwipe is off; a left swipe moves to the next hero, a right swipe to the
	/// previous one, and other directions do nothing.
	/// </summary>
	private void swipeToChangeHero (Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if (enableSwipe == false) return;
		
		if (direction == FingerGestures.SwipeDirection.Left) {
			nextHero();
		} else if (direction == FingerGestures.SwipeDirection.Right) {
			lastHero();
		}
	}
	
	/// <summary>
	/// Wraps around: with 3 heroes, index 0 becomes -1 and then 2.
	/// </summary>
	private void lastHero ()
	{
		currentIndex--;
		
		if (currentIndex <= -1) {
			currentIndex = heroIDs.Count - 1;
		}
		
		fillHero();
	}
	
	/// <summary>
	/// Wraps around: with 3 heroes, index 2 becomes 3 and then 0.
	/// </summary>
	private void nextHero ()
	{
		currentIndex++;
		
		if (currentIndex >= heroIDs.Count) {
			currentIndex = 0;
		}
		
		fillHero();
	}
	
	/// <summary>
	/// Sets the flag Update reads to spin the model; stopRotateHero clears it.
	/// </summary>
	private void startRotateHero ()
	{
		isRotatingHero = true;
	}
	
	private void stopRotateHero ()
	{
		isRotatingHero = false;
	}
}
