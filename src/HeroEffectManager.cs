/*
 * Shows or hides a refine effect object for one piece of equipment. initView_EquipmentRefine
 * stores the equipment index and looks up its data in GameData's player equipment data. EffectObjs
 * is hidden when the refine level is 0; otherwise the level is passed to ChickSetEffect.
 */
using UnityEngine;

public class HeroEffectManager : MonoBehaviour {

	public GameObject EffectObjs;

	private long equipmentIndex;
	// Use this for initialization
	void Start () {
		// Hides the effect at start only when an object has been assigned.
		if(EffectObjs)
			EffectObjs.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void initView_EquipmentRefine(long pEquipmentIndex)
	{
		equipmentIndex = pEquipmentIndex;

		SetLevelEffect ();

	}

	private void SetLevelEffect(){

		PlayerEquipment equipmentData = PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData,equipmentIndex);
		if (equipmentData.refineLevel == 0) {
			EffectObjs.SetActive (false);
				} else {

						ChickSetEffect (equipmentData.refineLevel);
				}
	}


	//设置等级的特效
	private  void ChickSetEffect(int  level ){
			switch (level) {
				case 1 :
						break;
				case 3 :

						break;
				case 6 :
						break;
				case 9 :
						break;
				case 10 :
						break;
		}
	}


}
