/*
 * Displays heroes from CheckPlayerData one at a time: a 3D model, name, stats, talent, relations,
 * equipment and skills. initView_HeroCheck collects the hero IDs in seat order, wires the slot and
 * tab events and calls fillHero, which rebuilds every part for heroIDs[currentIndex]. Swipes step
 * that index with wrap-around, and the arrangeData event calls fillHero again. Clicking a filled
 * slot opens a detail popup and blocks swiping until the popup's closeEvent fires, while a
 * coroutine repeats a swipe hint until closeView stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class View_HeroCheck : BaseView {

	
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
	public UILabel labelDescription;
	public UILabel labelPower;
	
	public PositionSignView positionSign;
	
	/* tabs*/
	public TabView tabView;
	
	/*relation*/	
	public UILabel[] relationNameLabels;
	public UILabel[] relationDetailLabels; 	
	
	/* Hero Model */
	public Transform heroTrans;
	/// <summary>
	/// The model instance now shown; createHeroModel destroys it before loading the next one, and
	/// Update spins it while isRotatingHero is set.
	/// </summary>
	private Transform curHeroTrans;
	
	/*relation part*/
	public GameObject relationPart;
	/*equipments*/
	public EquipmentSlot[] equipmentSlots;
	/*skills*/
	public SkillSlot[] skillSlots;

	/// <summary>
	/// Hero IDs in seat order; currentIndex indexes into this list and must stay within its range.
	/// </summary>
	private List<int> heroIDs;
	private int currentIndex;

	/*equipments*/
	private List<long> equipmentIndexes;
	private int curEquipmentSlot;
	
	/*skills*/
	private List<long> skillIndexes;
	private int curSkillSlot;
	
	private bool isRotatingHero = false;
	/// <summary>
	/// Cleared while an equipment or skill popup is open, so a swipe cannot change the hero beneath
	/// it.
	/// </summary>
	private bool enableSwipe = true;
	
	/*tip*/
	public TweenColor swipeTip;
	
	
	void OnEnable(){
		FingerGestures.OnSwipe += swipeToChangeHero;
		GameData.singleTon().registerEvent(CommandName.arrangeData, fillHero);
	}
	
	void OnDisable(){
		FingerGestures.OnSwipe -= swipeToChangeHero;
		GameData.singleTon().unregisterEvent(CommandName.arrangeData, fillHero);
	}
	
	void Update(){
		if(isRotatingHero){
			// Rotation is scaled by frame time, giving 80 degrees per second around the model's
			// local y axis at any frame rate.
			curHeroTrans.Rotate(0,Time.deltaTime * 80f,0);
		}
	}
	
	public void initView_HeroCheck (int pCurIndex) {
		base.initView();
		transform.localPosition = new Vector3(0,0,-2500);
		tabView.chooseEvent += chooseTab;
		tabView.setChoosedTab(0,false);
		heroIDs = new List<int>();
		// Seats are read by order from 0 up to the taken-seat count, so heroIDs follows seat order
		// and currentIndex is a position in it.
		for(int i = 0 ; i < CheckPlayerData.getTopHeroTakenSeatCount();i ++){
			heroIDs.Add(CheckPlayerData.getTopPlayerHeroByOrder(i).heroID);
		}
		for(int i = 0 ; i < equipmentSlots.Length;i++){
			equipmentSlots[i].clickSlotEvent += clickEquipmentSlot;
			// Each slot learns its array position, which it reports back on click and which
			// clickEquipmentSlot uses to index equipmentSlots.
			equipmentSlots[i].index = i;
		}
		
		for(int i = 0 ; i < skillSlots.Length;i++){
			skillSlots[i].clickSlotEvent += clickSkillSlot;
			skillSlots[i].index = i;
		}
		
		currentIndex = pCurIndex;
		// The start index must be valid for heroIDs, because fillHero reads heroIDs[currentIndex]
		// without a check.
		fillHero();
		StartCoroutine("autoSwipeTip");
	}	
	
	public override void closeView(){
		StopCoroutine("autoSwipeTip");
		base.closeView();
	}
	
	/// <summary>
	/// Loops every 7 seconds: it waits 5, enables the hint tween for 2, then disables it and sets
	/// the label back to yellow. It restarts itself by name, which lets the StopCoroutine(string)
	/// call in closeView stop the chain.
	/// </summary>
	IEnumerator autoSwipeTip(){
		yield return new WaitForSeconds(5f);
		swipeTip.enabled = true;
		yield return new WaitForSeconds(2f);
		swipeTip.enabled = false;
		swipeTip.GetComponent<UILabel>().color = Color.yellow;
		StartCoroutine("autoSwipeTip");		
	}
	
	void chooseTab(int pIndex){
		if(pIndex == 0){
			enableSwipe = true;
			relationPart.SetActive(false);
		}else if(pIndex == 1){
			enableSwipe = true;
			relationPart.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Rebuilds the whole page for heroIDs[currentIndex]. It is also the arrangeData handler, so
	/// new arrangement data redraws the current hero.
	/// </summary>
	void fillHero(){
		createHeroModel();
		fillHeroInformation();
		fillEquipments();
		fillSkills();
	}
	
	void createHeroModel(){
		// Only one model is kept. The previous one is destroyed before the new one is parented
		// under heroTrans with zero position, zero rotation and unit scale.
		if(curHeroTrans != null){
			GameObject.Destroy(curHeroTrans.gameObject);
		}
		int modelID = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype , heroIDs[currentIndex]).modelID;
		GameObject _model = ResourceLoader.loadCharacterModel(modelID, false);
		_model.GetComponent<HeroStandBy>().init();
		curHeroTrans = _model.transform;
		curHeroTrans.parent = heroTrans;
		curHeroTrans.localPosition = Vector3.zero;
		curHeroTrans.localRotation = Quaternion.Euler(0,0,0) ;
		curHeroTrans.localScale = Vector3.one;
		_model.GetComponent<HeroStandBy>().changeLayerTo(20);
	}
	
	void fillHeroInformation(){
		HeroData _hero = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, heroIDs[currentIndex]);
		SkillData _skill = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype , _hero.talentSkillID);
		TopPlayerHero _topPlayerHero = CheckPlayerData.getTopPlayerHeroByID(heroIDs[currentIndex]);
		HeroAttribute _attrbiute = _topPlayerHero.attribute;
		labelPower.text = _topPlayerHero.power.ToString();
		labelName.text = _hero.heroName;	
		labelName.color = NounMapper.getColorByQuality(_hero.quality);
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color ,0.8f);
		spriteNation.spriteName = NounMapper.getNationNameByID(_hero.country);
		starSign.setStarNumber(_hero.quality);
		
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		spriteHeroIcon.spriteName = _hero.imageName;
		labelLevel.text = "LV."+ _topPlayerHero.level;
		labelTalent.text = _skill.skillName;
		labelTalent.color = NounMapper.getColorByQuality(_skill.quality);
		labelTalent.effectColor = UsefulMath.getColorByFactor(labelTalent.color ,0.8f);
		spriteTalentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		spriteTalentIcon.spriteName = _skill.iconName;
		labelAP.text = _attrbiute.ap.ToString();
		labelDP.text = _attrbiute.dp.ToString();
		labelHP.text = _attrbiute.hp.ToString();
		labelMP.text = _attrbiute.mp.ToString();
		labelDescription.text = _hero.heroDescription;
		positionSign.setPositionOrder(_topPlayerHero.order);

		
		// A hero with no relations hides every relation label pair and returns before the relation
		// list is built.
		if(_hero.relationships == null){
			for(int i = 0 ; i < relationNameLabels.Length ; i ++){
				relationNameLabels[i].gameObject.SetActive(false);
				relationDetailLabels[i].gameObject.SetActive(false);
			}
			return;
		}
		// Active relations are inserted at the front and inactive ones appended, so active ones
		// come first in reverse of their listed order: relations A active, B inactive, C active
		// give C, A, B.
		List<RelationItem> rsItems = new List<RelationItem>();
		foreach(HeroRelationship _relation in _hero.relationships){
			bool isActive = false;
			foreach(int _existRelationID in _topPlayerHero.activeRelationIDs){
				if(_relation.relationID == _existRelationID ){
					isActive = true;
					break;
				}
			}
			if(!isActive){
				RelationItem item = new RelationItem();
				item.isActive = isActive;
				item.relationID = _relation.relationID;
				rsItems.Add(item);
			}else{
				RelationItem item = new RelationItem();
				item.isActive = isActive;
				item.relationID = _relation.relationID;
				rsItems.Insert(0,item);
			}
		}
		
		string nameHeader = string.Empty;
		// Labels are paired by index: the first rsItems.Count pairs each show a relation, the rest
		// are hidden, and relations beyond the label count are not shown. relationDetailLabels
		// needs at least as many entries as relationNameLabels. The detail text starts with an
		// NGUI color tag chosen by active state, and the name label turns yellow when the relation
		// is active or grey when it is not.
		for(int i = 0 ; i < relationNameLabels.Length ; i ++){	
			if(i < rsItems.Count){
				RelationItem _item = rsItems[i];
				RelationshipData _relationData = RelationshipPrototype.getRelationshipPrototypeByID(GameData.singleTon().relationshipPrototype, _item.relationID);
				relationNameLabels[i].gameObject.SetActive(true);
				if(_item.isActive){
					nameHeader = "[00FF00]";
                    relationNameLabels[i].color = Color.yellow;
				}else{
					nameHeader = "[FF0000]";
                    relationNameLabels[i].color = new Color(0.5f,0.5f,0.5f);
				}
				relationNameLabels[i].gameObject.SetActive(true);
				relationDetailLabels[i].gameObject.SetActive(true);
				relationNameLabels[i].text = _relationData.relationName;
				relationDetailLabels[i].text = nameHeader + _relationData.relationName +"[7F7F7F]:" + _relationData.relationDescription;	
			}else{
				relationNameLabels[i].gameObject.SetActive(false);	
				relationDetailLabels[i].gameObject.SetActive(false);	
			}
		}
	}
	
	

		
	void fillEquipments(){
		TopPlayerHero _hero = CheckPlayerData.getTopPlayerHeroByID(heroIDs[currentIndex]);
		List<TopPlayerEquipment> _equipments = _hero.equipments;
		for(int i = 0 ; i < equipmentSlots.Length ; i++){
			// All slots are cleared first, so slots without an item show as empty, including when
			// the hero has no equipment list at all.
			equipmentSlots[i].clearData();
		}
		if(_equipments == null)
			return;
		equipmentIndexes = new List<long>();
		foreach(TopPlayerEquipment _equipment in _equipments){
			equipmentIndexes.Add(_equipment.equipmentID);
		}			
		
		for(int i = 0 ; i < _equipments.Count ; i++){
			TopPlayerEquipment playerEquipment = _equipments[i];
			EquipmentData equipment = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype , playerEquipment.equipmentID);
			// The slot is chosen by the prototype's equipmentType, not by list order. Each type
			// value must therefore be a valid index into equipmentSlots, and when two items share
			// a type the later one is shown.
			equipmentSlots[equipment.equipmentType].fillEquipmentByTopEquipment(_equipments[i]);
		}	
	}
	
	void fillSkills(){
		TopPlayerHero _hero = CheckPlayerData.getTopPlayerHeroByID(heroIDs[currentIndex]);
		List<TopPlayerSKill> _skills = _hero.skills;
		for(int i = 0 ; i < skillSlots.Length ;i++){
			skillSlots[i].clearData();
		}
		if(_skills == null)
			return;
		skillIndexes = new List<long>();
		
		foreach(TopPlayerSKill _skill in _skills){
			skillIndexes.Add(_skill.skillID);
		}			
		
		for( int i = 0 ; i < _skills.Count ; i ++){
			TopPlayerSKill _skill = _skills[i];	
			// Skills go to the slot given by their position field, which must be a valid index
			// into skillSlots.
			skillSlots[_skill.position].fillSkillByTopSkill(_skills[i]);			
		}	
	}
	
	
	public void clearEquipmentSlots(){
		foreach(EquipmentSlot _slot in equipmentSlots){
			_slot.setChoosed(false);			
		}
	}
	
	void clickEquipmentSlot(int pIndex){
		// Empty slots hold -1 and are ignored.
		if(equipmentSlots[pIndex].equipmentIndex == -1)
			return;
		
		enableSwipe = false;
		// Both slot sets are deselected before the popup opens.
		clearSkillSlots();
		curEquipmentSlot = pIndex;
		clearEquipmentSlots();
		// The slot's equipmentIndex holds the equipment ID set by fillEquipmentByTopEquipment,
		// cast to int for the lookup.
		TopPlayerEquipment _equipment = CheckPlayerData.getTopPlayerEquipmentByID(heroIDs[currentIndex], (int)equipmentSlots[curEquipmentSlot].equipmentIndex);
		View_EquipmentDetail _ed = PopViewManager.openView_EquipmentDetail(_equipment.equipmentID
		                                                                       ,_equipment.equipmentLevel
		                                                                       ,_equipment.refineLevel
		                                                                       ,_equipment.consumeMoney
		                                                                       , string.Empty
		                                                                       , string.Empty
		                                                                       ,false
		                                                                        ,false
		                                                                       );
		
		// Places the popup 100 below this view on z; with this view at -2500 it lands at -2600.
		_ed.transform.localPosition = new Vector3(0,0,transform.localPosition.z - 100);
		// Swiping stays off until the popup reports closing.
		_ed.closeEvent += closeEquipment;
	}
	
	void closeEquipment(){
		enableSwipe = true;
	}
	public void clearSkillSlots(){
		foreach(SkillSlot _slot in skillSlots){
			_slot.setChoosed(false);			
		}
	}
	
	void clickSkillSlot(int pIndex){
		if(skillSlots[pIndex].skillIndex == -1)
			return;
		
		enableSwipe = false;
		clearEquipmentSlots();
		curSkillSlot = pIndex;	
		clearSkillSlots();
		// As with equipment, skillIndex holds the skill ID and is cast to int for the lookup.
		TopPlayerSKill _skill = CheckPlayerData.getTopPlayerSkillByID(heroIDs[currentIndex], (int)skillSlots[curSkillSlot].skillIndex);
        View_SkillDetail _sd = PopViewManager.openView_SkillDetail(  _skill.skillID
                                                                , _skill.skillLevel
		                                                                , string.Empty
		                                                                , string.Empty
		                                                                ,false
		                                                                ,false
		                                                                );
		_sd.transform.localPosition = new Vector3(0,0,transform.localPosition.z - 100);			
		_sd.closeEvent += closeSkill;
	}
	
	void closeSkill(){
		enableSwipe = true;
	}
	
	/// <summary>
	/// A left swipe goes to the next hero and a right swipe to the previous one; any other
	/// direction does nothing.
	/// </summary>
	void swipeToChangeHero(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		if(!enableSwipe){
			return;
		}
		
		if (direction == FingerGestures.SwipeDirection.Left)
        {
			nextHero();
        }
        else if (direction == FingerGestures.SwipeDirection.Right)
        {
            lastHero();
        }
	}
	
	void lastHero(){
		// Wraps to the end: with three heroes, index 0 goes to 2.
		currentIndex --;
		if(currentIndex <= -1){
			currentIndex = heroIDs.Count - 1;
		}
		fillHero();		
	}
	
	void nextHero(){
		// Wraps to the start: with three heroes, index 2 goes to 0.
		currentIndex ++;
		if(currentIndex >= heroIDs.Count){
			currentIndex = 0;
		}
		fillHero();		
	}
	
	
	void startRotateHero(){
		isRotatingHero = true;
	}
	
	void stopRotateHero(){
		isRotatingHero = false;
	}
}
