/*
 * Shows one equipment's enhance screen and applies the server's enhance result to it.
 * initView_EquipmentEnhance fills the screen from the player equipment and prototype tables and
 * records the current final value in initValue. enhance shows a waiting overlay and sends the
 * request. The reply arrives through the equipmentEnhanceData event registered in OnEnable, and
 * showEnhanceResult then updates the level, value, cost and displayed gain. refreshMoney follows
 * playerData updates by rolling the money label to the new amount.
 */
using UnityEngine;

[System.Serializable]
public class View_EquipmentEnhance : BaseView {
	public Transform upgradeEffectTrans;
	public UISprite iconSprite;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite refineSprite;
	public UILabel descriptionLabel;
	public UILabel upgradeLevelLabel;
	public UILabel oldLevelLabel;
	public UILabel newLevelLabel;
	public UILabel oldValueLabel;
	public UILabel valueLabel;
	public UISprite valueSign;
	public UISprite valueSign2;
	public UIBlink blinkArrow;
	public UILabel consumeLabel;
	public UILabel addValueLabel;
	public UILabel currentMoney;
	public Transform tipPos;

	private long equipmentIndex;
	private EquipmentData equipmentData;
	/// <summary>
	/// Final value at the last shown level; it is the base for the '+ n' gain after each
	/// enhancement.
	/// </summary>
	private int initValue;

	/// <summary>
	/// Callbacks are registered only while the view is active and are removed in OnDisable, so
	/// results arriving while it is hidden are not applied here.
	/// </summary>
	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.equipmentEnhanceData, showEnhanceResult);
		GameData.singleTon().registerEvent(CommandName.playerData, refreshMoney);
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.equipmentEnhanceData, showEnhanceResult);
		GameData.singleTon().unregisterEvent(CommandName.playerData, refreshMoney);
	}

	public void initView_EquipmentEnhance(long pEquipmentIndex){
		initView();
		equipmentIndex = pEquipmentIndex;

		PlayerEquipment equipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,pEquipmentIndex);
		equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, equipment.equipmentID);
		iconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
		iconSprite.spriteName = equipmentData.iconName;
		nameLabel.text = equipmentData.equipmentName;
		levelLabel.text = equipment.equipmentLevel.ToString ();
		descriptionLabel.text = equipmentData.equipmentDescription;
		upgradeLevelLabel.text = equipment.equipmentLevel.ToString();
		initValue = PlayerEquipmentData.getEquipmentFinalValue(equipment, equipmentData);
		valueLabel.text = initValue.ToString();
		oldValueLabel.text = valueLabel.text;

		valueSign.spriteName = NounMapper.getEquipmentValueSignByType(equipmentData.equipmentType);
		valueSign2.spriteName = NounMapper.getEquipmentValueSignByType(equipmentData.equipmentType);

		nameLabel.color = NounMapper.getColorByQuality(equipmentData.quality);
		nameLabel.effectColor = UsefulMath.getColorByFactor(nameLabel.color,0.8f);

		if(equipment.refineLevel == 0){
			refineSprite.gameObject.SetActive(false);
		}
		else{
			refineSprite.gameObject.SetActive(true);
			refineSprite.spriteName = "level_"+equipment.refineLevel;
		}

		// Cost of enhancing from the current level, looked up by equipment ID and level.
		consumeLabel.text = "-"+EnhanceConsumePrototype.getConsumeOfEquipment(GameData.singleTon().enhanceConsumePrototype, equipmentData.equipmentID, equipment.equipmentLevel).ToString();
		currentMoney.text = GameData.singleTon().playerData.money.ToString();

		oldLevelLabel.text = "LV."+equipment.equipmentLevel;
		// The new level and the gain stay unknown until a result arrives.
		newLevelLabel.text = "?";
		addValueLabel.text = "+ ?";
	}

	private void refreshMoney(){
		// Rolls from the number currently shown, so the label must hold plain integer text, which
		// initView_EquipmentEnhance sets.
		currentMoney.GetComponent<NumberRoller>().rollNumber(int.Parse(currentMoney.text), GameData.singleTon().playerData.money, 0.5f, 1);
	}

	private void enhance(){
		PopViewManager.showWaiting(true);
		EquipmentDataRequester.requestEquipmentEnhanceData(equipmentIndex);
	}

	/// <summary>
	/// Before anything changes, the old-level and old-value labels take the values still on screen,
	/// so they show the state before this enhancement.
	/// </summary>
	private void showEnhanceResult(){
		PopViewManager.showWaiting(false);
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_EquipmentEnhance);

		blinkArrow.blink();
		levelLabel.GetComponent<UIBlink>().blink();

		// The effect is parented under upgradeEffectTrans and its local transform is reset, so it
		// sits at that anchor's origin with unit scale.
		GameObject upgradeEffect = (GameObject)GameObject.Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_Use_eff/ui_shengji_eff"));
		upgradeEffect.transform.parent = upgradeEffectTrans;
		upgradeEffect.transform.localPosition = Vector3.zero;
		upgradeEffect.transform.localRotation = Quaternion.identity;
		upgradeEffect.transform.localScale = Vector3.one;

		oldLevelLabel.text = "LV."+upgradeLevelLabel.text;
		oldValueLabel.text = valueLabel.text;

		PlayerEquipment equipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,equipmentIndex);
		EquipmentEnhanceData enhanceData = GameData.singleTon().equipmentEnhanceData;

		// An upgradeLevel above 1 picks the critical tip; otherwise the normal tip is shown.
		if(enhanceData.upgradeLevel>1){
			NGUITools.AddChild(tipPos.gameObject, Resources.Load("UI/Others/TipTitle/Improve_Crital") as GameObject);
		}
		else{
			NGUITools.AddChild(tipPos.gameObject, Resources.Load("UI/Others/TipTitle/Improve_Normal") as GameObject);
		}

		// Writes the returned level onto the looked-up equipment record so that the value and the
		// next cost below are computed for the new level.
		equipment.equipmentLevel = enhanceData.newLevel;
		levelLabel.text = equipment.equipmentLevel.ToString ();
		upgradeLevelLabel.text =  equipment.equipmentLevel.ToString();
		newLevelLabel.text = "LV."+equipment.equipmentLevel.ToString();

		int value = PlayerEquipmentData.getEquipmentFinalValue(equipment, equipmentData);
		valueLabel.GetComponent<NumberRoller>().rollNumber(int.Parse(valueLabel.text), value, 0.5f, 1);
		consumeLabel.text = "-"+EnhanceConsumePrototype.getConsumeOfEquipment(GameData.singleTon().enhanceConsumePrototype, equipmentData.equipmentID, equipment.equipmentLevel).ToString();
		// Gain against the previous result; initValue then moves forward so the next enhancement
		// shows only its own gain. For example, going from 120 to 135 shows '+ 15'.
		addValueLabel.text = "+ "+(value-initValue);
		initValue = value;
	}
}
