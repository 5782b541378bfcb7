/*
 * Hosts the enhance and refine sub-views for one equipment and switches between them. Equipment
 * below quality 3 gets only the enhance part with a plain title. Other equipment gets a tab bar
 * whose chooseTab handler toggles the two parts. Refine's toEnhanceEvent returns to the enhance
 * tab, and toShopEvent opens the shop list and closes this view.
 */
using UnityEngine;

[System.Serializable]
public class View_EquipmentImprove : BaseView {
	public TabView tabView;
	public View_EquipmentEnhance viewEnhance;
	public View_EquipmentRefine viewRefine;
	public GameObject enhancePart;
	public GameObject refinePart;
	public GameObject tabPart;
	public GameObject titlePart;

	private long equipmentIndex;

	public void initView_EquipmentImprove(long pEquipmentIndex){
		initView();
		transform.localPosition = new Vector3(0,0,-1000);
		equipmentIndex = pEquipmentIndex;

		PlayerEquipment equipment = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,equipmentIndex);
		EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, equipment.equipmentID);
		if(equipmentData.quality<3){
			tabPart.SetActive(false);
			titlePart.SetActive(true);
			chooseTab(0);
		}
		else{
			tabPart.SetActive(true);
			titlePart.SetActive(false);
			tabView.chooseEvent += chooseTab;
			tabView.setChoosedTab(0, false);
		}

		// Both sub-views are initialized regardless of quality; choosing tab 0 reinitializes
		// enhance so it rereads current data.
		viewEnhance.initView_EquipmentEnhance(pEquipmentIndex);
		viewRefine.initView_EquipmentRefine(pEquipmentIndex);
		viewRefine.toEnhanceEvent += toEnhance;
		viewRefine.toShopEvent += toShop;
	}

	private void chooseTab(int pIndex){
		if(pIndex == 0){
			enhancePart.SetActive(true);
			refinePart.SetActive(false);
			viewEnhance.initView_EquipmentEnhance(equipmentIndex);
		}
		else if(pIndex == 1){
			enhancePart.SetActive(false);
			refinePart.SetActive(true);
			viewRefine.reset();
		}
	}

	private void toEnhance(){
		tabView.setChoosedTab(0, false);
	}

	private void toShop(){
		PopViewManager.openView_ShopList();
		closeView();
	}
}
