/*
 * Shows the saved team outside the arrangement board. On each arrangement data event it destroys
 * its models and loads one per seated hero into its own eight-slot array by seat order. It then
 * parents the first N models to the seats that SeatsManager gives for N taken seats. Clicking a
 * model opens its detail through the current top manager's funcMgr with that seat index.
 */
using UnityEngine;

public class ArmyShower : MonoBehaviour {
	
	public ClickPlayAnimation clickPlay;
	public SeatsManager seatsManager;
	
	private Transform[] characters;
	private Transform[] seats;
	
	private void OnEnable() {
		GameData.singleTon().registerEvent(CommandName.arrangeData,updateArmy);
	}
	
	private void OnDisable() {
		GameData.singleTon().unregisterEvent(CommandName.arrangeData,updateArmy);
	}
	
	private void Start() {
		clickPlay.clickEvent+=chooseHeroTrans;
	}
	
	public void updateArmy() {
		// Created lazily on the first update.
		if(characters==null) {
			characters=new Transform[8];
		}
		
		for(int i=0;i<characters.Length;++i) {
			if(characters[i]!=null) {
				Debugger.print("shower !!destroy!!!!  "+i);
				Destroy(characters[i].gameObject);
				characters[i]=null;
			}
		}
		
		foreach(ArrangeHero aHero in GameData.singleTon().arrangeData.arrangeHeroes) {
			if(aHero.heroId!=-1) {
				Debugger.print("create show show show!!!!");
				int modelID=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,aHero.heroId).modelID;
				GameObject tempObj=ResourceLoader.loadCharacterModel(modelID, false);
				tempObj.transform.localRotation=Quaternion.Euler(0,180,0);
				tempObj.GetComponent<HeroStandBy>().init();
				characters[aHero.order]=tempObj.transform;
			}
		}
		rearrangeHeros();
	}
	
	private void rearrangeHeros() {
		// The seat layout is chosen by head count, so the seats change as heroes join.
		seats=seatsManager.getSeatsByHeads(ArrangeData.getTakenSeatCount());
		for(int i=0;i<ArrangeData.getTakenSeatCount();++i) {
			characters[i].parent=seats[i].transform;
			characters[i].localPosition=Vector3.zero;
			// Replaces the 180 degree turn set at load, so each model takes its seat's facing.
			characters[i].localRotation=Quaternion.identity;
		}
	}
	
	private void chooseHeroTrans(Transform pTrans) {
		checkHero(indexOfTransform(pTrans));
	}
	
	private int indexOfTransform(Transform pTrans) {
		for(int i=0;i<characters.Length;++i) {
			if(pTrans==characters[i]) {
				return i;
			}
		}
		return -1;
	}
	
	private void checkHero(int pIndex) {
		GameData.singleTon().currentTopMgr.funcMgr.openHeroDetail(pIndex);
	}
}
