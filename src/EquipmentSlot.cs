/*
 * Shows one equipment item in a slot. Either fill method first clears the slot, then shows the
 * icon and level background, takes the icon from the item's prototype, and writes the level and
 * refine mark. equipmentIndex doubles as the empty flag: clearData sets it to -1. index is the
 * slot's position, which clickSlot passes to clickSlotEvent listeners.
 */
using UnityEngine;

public class EquipmentSlot : MonoBehaviour {
	
	public UISprite equipmentIconSprite;
	public UILabel equipmentNameLabel;
	public UILabel levelLabel;
	public UISprite refineSprite;
	public GameObject eqiupmentLevelBack;
	public GameObject choosedSign;
	
	/// <summary>
	/// Set by the owning view to the slot's position in its array; it is the value clickSlotEvent
	/// reports.
	/// </summary>
	[HideInInspector] public int index;
	[HideInInspector] public long equipmentIndex;
	public TopPlayerEquipment topEquipment;

	public event EventWithInt clickSlotEvent;

	
	public void fillEquipment(PlayerEquipment pPlayerEquipment){
		clearData();
		eqiupmentLevelBack.SetActive(true);
		equipmentIconSprite.gameObject.SetActive(true);
		equipmentIndex = pPlayerEquipment.equipmentIndex;
		EquipmentData _equipment = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, pPlayerEquipment.equipmentID);
		equipmentIconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
		equipmentIconSprite.spriteName = _equipment.iconName;
		equipmentIconSprite.transform.localScale = new Vector3(80,80,1);
		levelLabel.text = pPlayerEquipment.equipmentLevel.ToString();
		// Refine level 0 hides the mark. Otherwise the sprite name is built from the level, so
		// refine level 3 selects "level_3".
		if(pPlayerEquipment.refineLevel == 0){
			refineSprite.gameObject.SetActive(false);
		}else{
			refineSprite.gameObject.SetActive(true);
			refineSprite.spriteName = "level_" + pPlayerEquipment.refineLevel;
		}
		
	}
	
	public void fillEquipmentByTopEquipment(TopPlayerEquipment pTopEquipment){
		clearData();
		eqiupmentLevelBack.SetActive(true);
		equipmentIconSprite.gameObject.SetActive(true);
		// Unlike fillEquipment, this stores the equipment ID rather than an item index, and
		// View_HeroCheck passes it back as the ID when it looks up the clicked item.
		equipmentIndex = pTopEquipment.equipmentID;
		topEquipment = pTopEquipment;
		EquipmentData _equipment = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, pTopEquipment.equipmentID);
		equipmentIconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
		equipmentIconSprite.spriteName = _equipment.iconName;
		equipmentIconSprite.transform.localScale = new Vector3(80,80,1);
		levelLabel.text = pTopEquipment.equipmentLevel.ToString();
		if(pTopEquipment.refineLevel == 0){
			refineSprite.gameObject.SetActive(false);
		}else{
			refineSprite.gameObject.SetActive(true);
			refineSprite.spriteName = "level_" + pTopEquipment.refineLevel;
		}
	}
	
	public void setChoosed(bool pChoosed){
		choosedSign.SetActive(pChoosed);
	}
	
	/// <summary>
	/// Resets the slot to its empty look and deselects it. Click handlers test the -1 left in
	/// equipmentIndex to ignore empty slots.
	/// </summary>
	public void clearData(){
		eqiupmentLevelBack.SetActive(false);
		equipmentIconSprite.gameObject.SetActive(false);
		levelLabel.text = string.Empty;
		refineSprite.gameObject.SetActive(false);
		equipmentIndex = -1;
		setChoosed(false);
		
	}
	void clickSlot(){
		if(clickSlotEvent != null){
            Debugger.print("clickSlot | equip");
			clickSlotEvent(index);			
		}
	}
}
