/*
 * Shows the inspected top player's team. On Start it loads a model for each seat up to the taken
 * count, places the models on SeatsManager seats chosen by that count, and then listens for clicks
 * on them. A click opens the hero check view for that seat and blocks further clicks until the
 * view closes.
 */
using UnityEngine;

public class TopArmyShower : MonoBehaviour {
	
	public ClickPlayAnimation clickPlay;
	public SeatsManager seatsManager;
	
	private int curOrder;
	private Transform[] characters;
	private Transform[] seats;
	
	private void Awake() {
		characters=new Transform[8];
	}
	
	private void Start() {
		updateArmy();
		clickPlay.clickEvent+=chooseHeroTrans;
	}
	
	public void updateArmy() {
		// Old models are destroyed first, so repeated calls leave one model per seat.
		for(int i=0;i<characters.Length;++i) {
			if(characters[i]!=null) {
				Debugger.print("shower !!destroy!!!!  "+i);
				Destroy(characters[i].gameObject);
				characters[i]=null;
			}
		}
		
		for(int i=0;i<CheckPlayerData.getTopHeroTakenSeatCount();++i) {
			TopPlayerHero aHero=CheckPlayerData.getTopPlayerHeroByOrder(i);
			// A seat with heroID -1 gets no model.
			if(aHero.heroID!=-1) {
				Debugger.print("create!!!!");
				int modelID=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,aHero.heroID).modelID;
				GameObject tempObj=ResourceLoader.loadCharacterModel(modelID, false);
				tempObj.transform.localRotation=Quaternion.Euler(0,180,0);
				tempObj.GetComponent<HeroStandBy>().init();
				characters[i]=tempObj.transform;
			}
		}
		rearrangeHeros();
	}
	
	private void rearrangeHeros() {
		seats=seatsManager.getSeatsByHeads(CheckPlayerData.getTopHeroTakenSeatCount());
		Debugger.print("seats count :::: "+seats.Length);
		for(int i=0;i<CheckPlayerData.getTopHeroTakenSeatCount();++i) {
			characters[i].parent=seats[i].transform;
			characters[i].localPosition=Vector3.zero;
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
		// Clicking stays off until the check view's close event turns it back on.
		disableChoose();
		curOrder=pIndex;
		BaseView tempView=PopViewManager.openView_HeroCheck(curOrder);
		tempView.closeEvent+=enableChoose;
	}
	
	private void enableChoose() {
		clickPlay.enabled=true;
	}
	
	private void disableChoose() {
		clickPlay.enabled=false;
	}
}
