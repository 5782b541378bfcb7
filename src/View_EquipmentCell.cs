/*
 * Shows one piece of player equipment as a row in a paged table and reports button presses by row
 * index. configView_EquipmentCell looks the equipment up by its player index. It fills the name,
 * icon, refine badge, level, value, sell money and owner, and sets the function label by list
 * type. setValueDifference and the two state toggles are applied after configuration to mark
 * comparisons and new or better items. choose and check raise chooseEvent and checkEvent with the
 * cell's mIndex.
 */
using UnityEngine;

public enum View_EquipmentListType{
	Normal = 0,
	/// <summary>
	/// Normal and Improve share the value 0, so configuring a cell with Normal takes the Improve
	/// branch and shows the improve label.
	/// </summary>
	Improve = 0,
	Choose = 1,
}

[System.Serializable]
public class View_EquipmentCell : PageTableViewCell {
	public UILabel labelName;
	public UISprite spriteEquipmentIcon;
	public UISprite spriteRefineLevel;
	public UILabel labelLevel;
	public UISprite spriteValueSign;
	public UILabel labelValue;
	public UILabel labelMoney;
	public UILabel labelOwner;
	public UILabel labelFunction;
	public UIButtonMessage checkButton;
	public UIButtonMessage chooseButton;

	public UILabel labelOriginalValue;
	public UILabel labelValueDifference;
	public GameObject differencePart;

	public GameObject newState;
	public GameObject betterState;

	public event EventWithInt chooseEvent;
	public event EventWithInt checkEvent;

	public void configView_EquipmentCell(long pEquipmentIndex, View_EquipmentListType pType = View_EquipmentListType.Improve){
		PlayerEquipment equipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,pEquipmentIndex);
		EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, equipment.equipmentID);
		labelName.text = equipmentData.equipmentName;
		labelName.color = NounMapper.getColorByQuality(equipmentData.quality);
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color,0.8f);

		spriteEquipmentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
		spriteEquipmentIcon.spriteName = equipmentData.iconName;
		if(equipment.refineLevel == 0){
			spriteRefineLevel.gameObject.SetActive(false);
		}
		else{
			spriteRefineLevel.gameObject.SetActive(true);
			spriteRefineLevel.spriteName = "level_"+equipment.refineLevel;
		}
		labelLevel.text = equipment.equipmentLevel.ToString();
		spriteValueSign.spriteName = NounMapper.getEquipmentValueSignByType(equipmentData.equipmentType);
		labelValue.text = PlayerEquipmentData.getEquipmentFinalValue(equipment, equipmentData).ToString();
		// Shows half the sum of the prototype cost and the money already spent on this item; for
		// example, cost 100 plus 60 consumed shows 80.
		labelMoney.text = ((equipmentData.costMoney+equipment.consumeMoney)/2).ToString();
		// A heroID of -1 means nobody has the item equipped, so the owner label is blanked;
		// otherwise the hero's name is appended to the localized prefix.
		if(equipment.heroID == -1){
			labelOwner.text = string.Empty;
		}
		else{
			HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,equipment.heroID);
			labelOwner.text = Localization.instance.Get("EquipmentList_EquipOn")+heroData.heroName;
		}

		// Both branches enable the check button; the list type only changes which localized text
		// the function label shows.
		if(pType == View_EquipmentListType.Improve){
			checkButton.enabled = true;
			labelFunction.text = Localization.instance.Get("EquipmentList_Improve");
		}
		else{
			checkButton.enabled = true;
			labelFunction.text = Localization.instance.Get("EquipmentList_Choose");
		}
	}

	/// <summary>
	/// Reads the current text of labelValue, so it must run after configView_EquipmentCell. A
	/// positive difference shows as green '+n' and a negative one in red with its own minus sign.
	/// Zero hides the difference part and shows the plain value again.
	/// </summary>
	public void setValueDifference(int pOriginal, int pDiff){
		labelOriginalValue.text = labelValue.text.ToString();

		if(pDiff>0){
			labelValue.gameObject.SetActive(false);
			differencePart.SetActive(true);
			labelValueDifference.text = "+"+pDiff;
			labelValueDifference.color = Color.green;
		}
		else if(pDiff<0){
			labelValue.gameObject.SetActive(false);
			differencePart.SetActive(true);
			labelValueDifference.text = pDiff.ToString();
			labelValueDifference.color = Color.red;
		}
		else{
			labelValue.gameObject.SetActive(true);
			differencePart.SetActive(false);
		}
	}

	public void enableStateBetter(bool pEnabled){
		betterState.SetActive(pEnabled);
	}

	public void enableStateNew(bool pEnabled){
		newState.SetActive(pEnabled);
	}

	/// <summary>
	/// Does nothing when no handler is subscribed; listeners receive the index held in mIndex, not
	/// the equipment index.
	/// </summary>
	private void choose(){
		if(chooseEvent != null){
			chooseEvent(mIndex);
		}
	}

	private void check(){
		if(checkEvent != null){
			checkEvent(mIndex);
		}
	}
}
