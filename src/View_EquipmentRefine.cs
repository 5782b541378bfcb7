/*
 * Previews and submits equipment refining. Materials clicked here add refine experience locally,
 * the preview shows the level and value that experience would reach, and sure sends the collected
 * counts to the server. currentValue, needValue, fakeLevel, fakeValue and itemConsumeDic carry the
 * preview between clicks, and refreshMaterial rebuilds them from stored data. The reply arrives
 * through the equipmentRefineData event registered in OnEnable; showRefineResult animates it
 * through playEffect, which ends with reset so the screen reloads. Refine level 10 is treated as
 * the cap throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class View_EquipmentRefine : BaseView {
	public Transform upgradeEffectTrans;
	public UISprite equipmentIcon;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel descriptionLabel;
	public UISprite refineSprite;
	public UISprite valueSign;
	public UILabel valueLabel;
	public UILabel progressLabel;
	public UISlider progressSlider;
	public UIBlink upgradeArrow;
	public MaterialCell[] materials;
	public UIImageButton sureButton;
	public UIImageButton resetButton;
	public GameObject levelNotEnough;
	public GameObject materialNotEnough;

	private long equipmentIndex;
	/// <summary>
	/// Maps material item ID to how many of it the player has clicked; this is the payload sent by
	/// sure.
	/// </summary>
	private Dictionary<int, int> itemConsumeDic;
	private int equipmentQuality;
	private int currentValue;
	private int needValue;
	private bool hasMaterial;

	/// <summary>
	/// Preview value and refine level reached by the clicked materials before the server confirms
	/// them.
	/// </summary>
	private int fakeValue;
	private int fakeLevel;
	private int initValue;
	private int initRefineLevel;
	private bool showNotEnoughLevel;

	private PlayerEquipment oldEquipment;
	private PlayerEquipment newEquipment;

	public event EventWithNoArgs toEnhanceEvent;
	public event EventWithNoArgs toShopEvent;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.equipmentRefineData, showRefineResult);
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.equipmentRefineData, showRefineResult);
	}

	public void initView_EquipmentRefine(long pEquipmentIndex){
		for(int i=0;i<materials.Length;i++){
			// Each material cell reports its clicks to clickMaterial.
			materials[i].clickEvent += clickMaterial;
		}

		equipmentIndex = pEquipmentIndex;
		// Starting the slider at 0 makes the first slideTo in refreshMaterial animate up from
		// empty.
		progressSlider.sliderValue = 0;
		refreshMaterial();
	}

	private void refreshMaterial(){
		PlayerEquipment equipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,equipmentIndex);
		EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, equipment.equipmentID);
		equipmentQuality = equipmentData.quality;
		// Kept so showRefineResult can look up the prototype after the data has changed.
		oldEquipment = equipment;

		fakeLevel = equipment.refineLevel;
		nameLabel.text = equipmentData.equipmentName;
		nameLabel.color = NounMapper.getColorByQuality(equipmentData.quality);
		nameLabel.effectColor = UsefulMath.getColorByFactor(nameLabel.color,0.8f);
		levelLabel.text = equipment.equipmentLevel.ToString();
		descriptionLabel.text = equipmentData.equipmentDescription;

		equipmentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
		equipmentIcon.spriteName = equipmentData.iconName;

		if(equipment.refineLevel == 0){
			refineSprite.gameObject.SetActive(false);
		}
		else{
			refineSprite.gameObject.SetActive(true);
			refineSprite.spriteName = "level_"+equipment.refineLevel;
		}

		valueSign.spriteName = NounMapper.getEquipmentValueSignByType(equipmentData.equipmentType);
		initValue = PlayerEquipmentData.getEquipmentFinalValue(equipment, equipmentData);
		fakeValue = initValue;
		// Rolls from the number currently on the label, which must therefore hold plain integer
		// text.
		valueLabel.GetComponent<NumberRoller>().rollNumber(int.Parse(valueLabel.text),initValue, 0.3f, 1);

		currentValue = equipment.refineValue;
		// Experience needed for the next refine level at this quality.
		needValue = RefineExpPrototype.getRefineExpByLevelAndQuality(equipment.refineLevel+1, equipmentData.quality);
		Debugger.print("current value !!!! "+currentValue+"    "+progressSlider.sliderValue);
		initRefineLevel = equipment.refineLevel;

		if(equipment.refineLevel < 10){
			progressLabel.text = currentValue+"/"+needValue;
			// A zero requirement skips the slide so nothing is divided by it; for example, 30 of
			// 120 fills the slider to 0.25.
			if(needValue!=0){
				progressSlider.GetComponent<SliderController>().slideTo(Mathf.Clamp((float)currentValue/(float)needValue,0f,1f), 0.3f, progressSlider.sliderValue);
			}
		}
		else{
			progressLabel.text = "MAX";
			progressSlider.sliderValue = 1;
		}

		// A fresh dictionary on each refresh, so counts from an earlier preview are never sent
		// again.
		itemConsumeDic = new Dictionary<int, int>();

		List<RefineMaterialData> datas = RefineMaterialPrototype.getRefineMaterialsOfEquipmentType(GameData.singleTon().refineMaterialPrototype, equipmentData.equipmentType);
		// This local flag becomes true once any listed material has a nonzero count, and it
		// decides whether the material warning appears.
		bool hasMaterial = false;
		for(int i=0;i<materials.Length;i++){
			// Only as many materials as there are cells are read.
			if(i<datas.Count){
				RefineMaterialData data = datas[i];
				PlayerItem item = PlayerItemData.getPlayerItemByTypeAndID(GameData.singleTon().playerItemData, ConsumeItemType.refineMaterial, data.materialID);
				itemConsumeDic[item.itemID] = 0;
				if(item.count !=0){
					hasMaterial = true;
				}
				// Cells are filled by the material's level rather than its list position, so a
				// level 1 material goes into the first cell.
				materials[data.level - 1].configMaterialCell(item.itemIndex, data.materialID);
			}
		}

		if(!hasMaterial){
			materialNotEnough.SetActive(true);
		}
		else{
			// showNotEnoughLevel stops each transition from repeating. An equipment level of 10 or
			// more hides the level warning and turns the level yellow; a level below 10 shows the
			// warning and turns the level red.
			if(equipment.equipmentLevel >= 10 && showNotEnoughLevel){
				showNotEnoughLevel = false;
				levelNotEnough.SetActive(false);
				levelLabel.color = Color.yellow;
			}
			if(!showNotEnoughLevel && equipment.equipmentLevel < 10){
				showNotEnoughLevel = true;
				levelLabel.color = Color.red;
				levelNotEnough.SetActive(true);
			}
		}
	}

	private void clickMaterial(long pItemIndex){
		if(!hasMaterial){
			hasMaterial = true;
		}
		// At the preview cap of 10, no more material is counted.
		if(fakeLevel >= 10){
			progressLabel.text = "MAX";
			return;
		}
		PlayerItem item = PlayerItemData.getPlayerItemByIndex(GameData.singleTon().playerItemData,pItemIndex);
		// The item's ID must already be in itemConsumeDic from refreshMaterial, or the increment
		// throws KeyNotFoundException.
		itemConsumeDic[item.itemID] ++;

		RefineMaterialData refineData = RefineMaterialPrototype.getRefineMaterialDataByID(GameData.singleTon().refineMaterialPrototype, item.prototypeID);
		currentValue+=refineData.refineValue*1;

		// For example, with 100 needed and 90 collected, a material worth 20 brings the total to
		// 110, so the preview level is recomputed from that total for this quality.
		if(currentValue>=needValue){
			PlayerEquipment equipmentTmp = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,equipmentIndex);
			EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, equipmentTmp.equipmentID);
			fakeLevel = RefineExpPrototype.getMaxReachLevelOfExp(equipmentData.quality, currentValue);

			if(fakeLevel <= 10){
				if(fakeLevel == 0){
					refineSprite.gameObject.SetActive(false);
				}
				else{
					refineSprite.gameObject.SetActive(true);
					refineSprite.spriteName = "level_"+fakeLevel;
				}

				// The preview value uses the unchanged equipment level together with the previewed
				// refine level.
				fakeValue = PlayerEquipmentData.getEquipmentFinalValue(equipmentTmp.equipmentLevel, fakeLevel, equipmentData);
				valueLabel.GetComponent<NumberRoller>().rollNumber(int.Parse(valueLabel.text),fakeValue, 1f, 1);
				upgradeArrow.blink();
			}

			// Below the cap, the requirement moves to the level after the previewed one.
			if(fakeLevel <10){
				needValue = RefineExpPrototype.getRefineExpByLevelAndQuality(fakeLevel+1, equipmentData.quality);
			}
		}

		if(fakeLevel < 10){
			progressLabel.text = currentValue+"/"+needValue;
			if(needValue!=0){
				progressSlider.GetComponent<SliderController>().slideTo(Mathf.Clamp((float)currentValue/(float)needValue,0f,1f), 0.3f, progressSlider.sliderValue);
			}
		}
		else{
			progressLabel.text = "MAX";
			progressSlider.sliderValue = 1;
		}
	}

	private void sure(){
		PlayerEquipment equipmentTmp = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,equipmentIndex);
		// Checks the stored refine level, not the preview, and sends nothing at the cap.
		if(equipmentTmp.refineLevel >= 10){
			PopViewManager.showError(true, Localization.instance.Get("EquipmentList_RefineMaxLevel"), false, false);
			return;
		}
		PopViewManager.showWaiting(true);
		EquipmentDataRequester.requestEquipmentRefineData(equipmentIndex, itemConsumeDic);
	}

	/// <summary>
	/// Returns the preview to stored data; refreshMaterial reloads currentValue and the other
	/// preview fields.
	/// </summary>
	public void reset(){
		currentValue = 0;
		hasMaterial = false;
		refreshMaterial();
	}

	private void showRefineResult(){
		PopViewManager.showWaiting(false);
		// Item counts changed on the server, so the item data is requested again.
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerItemData);

		EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, oldEquipment.equipmentID);
		newEquipment = GameData.singleTon().equipmentRefineData.newEquipment;

		if(newEquipment.refineLevel == 0){
			refineSprite.gameObject.SetActive(false);
		}
		else{
			refineSprite.gameObject.SetActive(true);
			refineSprite.spriteName = "level_"+newEquipment.refineLevel;
		}

		upgradeArrow.blink();
		GameObject upgradeEffect = (GameObject)GameObject.Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_Use_eff/ui_shengji_eff"));
		upgradeEffect.transform.parent = upgradeEffectTrans;
		upgradeEffect.transform.localPosition = Vector3.zero;
		upgradeEffect.transform.localRotation = Quaternion.identity;
		upgradeEffect.transform.localScale = Vector3.one;
		StartCoroutine(playEffect());
	}

	/// <summary>
	/// Driven by the preview fields, not newEquipment. Going from refine 2 to preview 4, the bar
	/// sweeps full twice at 0.3 s each and then slides to the remaining fraction. The value roll of
	/// (4-2+1)*0.3 = 0.9 s therefore spans all three slides, and reset then reloads the screen.
	/// </summary>
	private IEnumerator playEffect(){
		valueLabel.GetComponent<NumberRoller>().rollNumber(initValue, fakeValue, (fakeLevel-initRefineLevel+1)*0.3f, 1);
		for(int i=0;i<fakeLevel-initRefineLevel;i++){
			progressSlider.GetComponent<SliderController>().slideTo(1, 0.3f, 0);
			yield return new WaitForSeconds(0.3f);
		}
		progressSlider.GetComponent<SliderController>().slideTo(Mathf.Clamp((float)currentValue/(float)needValue,0f,1f), 0.3f, 0);
		yield return new WaitForSeconds(0.3f);
		reset();
	}

	/// <summary>
	/// Hides both warnings so the player can continue refining.
	/// </summary>
	private void keepRefine(){
		levelNotEnough.SetActive(false);
		materialNotEnough.SetActive(false);
	}
		
	/// <summary>
	/// View_EquipmentImprove handles this event by switching to the enhance tab.
	/// </summary>
	private void toEnhance(){
		if(toEnhanceEvent != null){
			toEnhanceEvent();
		}
	}

	private void toShop(){
		if(toShopEvent != null){
			toShopEvent();
		}
	}
}
