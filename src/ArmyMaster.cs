/*
 * Runs the team arrangement board. Hero models sit in seats, and the player can tap them, drag one
 * onto another, or fill the next seat with an add button. Input comes from dragTapCom, server
 * answers arrive as GameData events registered in OnEnable, and pop-up views report back through
 * their events. The add, change and switch answers only record a value in operation. updateArmy
 * runs on the arrangement data event or from showBoard, rebuilds the board from GameData, and
 * reads operation to pick a full rebuild, one replaced model or one added model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyMaster : MonoBehaviour {
	
	public FunctionManager funcMgr;
	
	public ArmyDragTapComponent dragTapCom;
	public GameObject numberPart;
	public UILabel numberLabel;
	public Transform[] seats;
	public ArrangeSeat[] opButtons;
	public GameObject lockContainer;
	public GameObject[] locks;
	public GameObject openLabelContainer;
	public GameObject[] openLabels;
	public GameObject checkSignContainer;
	public GameObject[] checkSigns;
	public GameObject mainButtons;
	public GameObject returnBtn;
	public Animation boardAniCom;
	public TintColorFader seatSign;
	public TintColorFader maskFader;
	public TintColorFader effectFader;
	public Camera showCam;
	public Camera operateCam;
	public GameObject showedCharacters;
	
	/// <summary>
	/// Maps seat order to arrangeID for every seat that holds a hero. It is rebuilt in
	/// rearrangeHeros, swapped locally in switchSeat, and sent whole with the switch request.
	/// </summary>
	private Dictionary<int,long> orderDic;
	private GameObject currentChooseEffect;
	/// <summary>
	/// Seat index of the model last tapped, lifted, dropped or opened in detail, or -1 when there
	/// is none. The change request and the replace branch of updateArmy both read it.
	/// </summary>
	private int currentOrder=-1;
	/// <summary>
	/// Hero models indexed by seat order, with eight slots; an empty seat holds null.
	/// </summary>
	private Transform[] characters;
	/// <summary>
	/// updateArmy does nothing while the board is hidden or while the hero information view is
	/// open.
	/// </summary>
	private bool isBoardShowed;
	private bool isDetailShowed;
	[HideInInspector]
	public int currentHeroID;
	/// <summary>
	/// 0 rebuilds every model, 1 replaces the model at currentOrder, and 2 adds one model. -1 is
	/// set while the board is hidden and matches no branch.
	/// </summary>
	private int operation;
	
	private void Awake() {
		characters=new Transform[8];
		// Each button learns its seat index and opens the join hero list when pressed.
		for(int i=0;i<opButtons.Length;++i) {
			opButtons[i].addEvent+=openAddHero;
			opButtons[i].index=i;
		}
	}
	
	private void Start() {
		dragTapCom.tapHeroEvent+=tapTest;
		dragTapCom.liftHeroEvent+=liftTest;
		dragTapCom.dropHeroEvent+=dropTest;
	}
	
	private void enableTap() {
		dragTapCom.enabled=true;
	}
	
	private void disableTap() {
		dragTapCom.enabled=false;
	}
	
	/// <summary>
	/// Taps are ignored during the guide. A tap that hits no seated model gives -1 and opens
	/// nothing.
	/// </summary>
	private void tapTest(Transform pTransform) {
		if(GuideMananger.Instance.Enabled) {
			return;
		}
		Debugger.print("tap pTtrans:: "+pTransform.name);
		currentOrder=indexOfTransform(pTransform);
		if(currentOrder!=-1) {
			openHeroDetail(currentOrder);
		}
	}
	
	/// <summary>
	/// Hides the add button and selection effect for the length of the drag.
	/// </summary>
	private void liftTest(Transform pTransform) {
		currentOrder=indexOfTransform(pTransform);
		hideOpButtons();
	}
	
	/// <summary>
	/// The first other model found within 1.5 units of the dropped one is swapped with it; for
	/// example, a drop 1.2 units from the model in seat 3 calls switchSeat(3). With no model that
	/// close, the dragged one tweens back to its own seat in 0.3 seconds.
	/// </summary>
	private void dropTest(Transform pTransform) {
		currentOrder=indexOfTransform(pTransform);
		if(currentOrder!=-1) {
			foreach(Transform trans in characters) {
				if(trans!=null && trans!=pTransform && Vector3.Distance(pTransform.position,trans.position)<=1.5f) {
					int index=indexOfTransform(trans);
					switchSeat(index);
					return;
				}
			}
			iTween.MoveTo(characters[currentOrder].gameObject,seats[currentOrder].position,0.3f);
			resetOpButtons();
		}
	}
	
	/// <summary>
	/// OnDisable undoes these registrations, so a disabled board gets no data events.
	/// </summary>
	private void OnEnable() {
		GameData.singleTon().registerEvent(CommandName.arrangeData,updateArmy);
		GameData.singleTon().registerEvent(CommandName.heroAddData,addHero);
		GameData.singleTon().registerEvent(CommandName.heroChangeData,replaceHero);
		GameData.singleTon().registerEvent(CommandName.switchSeatsData,switchHero);
	}
	
	private void OnDisable() {
		GameData.singleTon().unregisterEvent(CommandName.arrangeData,updateArmy);
		GameData.singleTon().unregisterEvent(CommandName.heroAddData,addHero);
		GameData.singleTon().unregisterEvent(CommandName.heroChangeData,replaceHero);
		GameData.singleTon().unregisterEvent(CommandName.switchSeatsData,switchHero);
	}
	
	private void updateArmy() {
		if(!isBoardShowed) {
			return;
		}
		
		if(isDetailShowed) {
			return;
		}
		
		// Clears the waiting pop-up shown by the requests and re-enables the dragging that
		// switchSeat turned off.
		PopViewManager.showWaiting(false);
		dragTapCom.enabled=true;
		
		// The first N check signs are lit for N taken seats; for example, 3 taken seats light
		// signs 0 to 2.
		for(int i=0;i<checkSigns.Length;++i) {
			checkSigns[i].SetActive(false);
			if(i<ArrangeData.getTakenSeatCount()) {
				checkSigns[i].SetActive(true);
			}
		}
		
		// Shows taken seats over arrangement entries; for example, "3 / 5" means three heroes
		// among five entries.
		numberLabel.text=ArrangeData.getTakenSeatCount()+" / "+GameData.singleTon().arrangeData.arrangeHeroes.Count;
		
		if(operation==0) {
			// Every old model is destroyed before new ones load, so nothing is left over from an
			// earlier layout.
			for(int i=0;i<characters.Length;++i) {
				if(characters[i]!=null) {
					Destroy(characters[i].gameObject);
					characters[i]=null;
				}
			}
			
			// Slots past the entry count stay locked. A model goes into the slot given by its
			// entry's order, not by the loop index.
			for(int i=0;i<locks.Length;++i) {
				locks[i].SetActive(true);
				openLabels[i].SetActive(false);
				if(i<GameData.singleTon().arrangeData.arrangeHeroes.Count) {
					ArrangeHero aHero=GameData.singleTon().arrangeData.arrangeHeroes[i];
					locks[i].SetActive(false);
					if(aHero.heroId!=-1) {
						int modelID=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,aHero.heroId).modelID;
						GameObject tempObj=ResourceLoader.loadCharacterModel(modelID, false);
						tempObj.GetComponent<HeroStandBy>().init();
						characters[aHero.order]=tempObj.transform;
						characters[aHero.order].GetComponent<HeroStandBy>().changeLayerTo(19);
					}
				}
			}
			
			// Marks the first locked slot, unless every slot is already unlocked.
			if(GameData.singleTon().arrangeData.arrangeHeroes.Count<openLabels.Length) {
				openLabels[GameData.singleTon().arrangeData.arrangeHeroes.Count].SetActive(true);
			}
			
			rearrangeHeros();
			
			if(isBoardShowed) {
				List<int> tempList=new List<int>();
				for(int i=0;i<ArrangeData.getTakenSeatCount();++i) {
					tempList.Add(0);
				}
				foreach(ArrangeHero aHero in GameData.singleTon().arrangeData.arrangeHeroes) {
					if(aHero.heroId!=-1) {
						tempList[aHero.order]=aHero.heroId;
					}
				}
			}
		} else if(operation==1) {
			Debugger.print("current oder!!!! :: "+currentOrder);
			// The model at currentOrder is reloaded from the changed hero. currentHeroID follows
			// it, so a later change view starts from the new hero.
			currentHeroID=GameData.singleTon().heroChangeData.heroID;
			if(characters[currentOrder]!=null) {
				Destroy(characters[currentOrder].gameObject);
			}
			int modelID=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,currentHeroID).modelID;
			GameObject tempObj=ResourceLoader.loadCharacterModel(modelID, false);
			tempObj.GetComponent<HeroStandBy>().init();
			characters[currentOrder]=tempObj.transform;
			rearrangeHeros();
		} else if(operation==2) {
			// The new model goes into the seat order given in the add answer, and the add button
			// then moves on to the next empty seat.
			int modelID=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,GameData.singleTon().heroAddData.heroID).modelID;
			GameObject tempObj=ResourceLoader.loadCharacterModel(modelID, false);
			tempObj.GetComponent<HeroStandBy>().init();
			characters[GameData.singleTon().heroAddData.order]=tempObj.transform;
			rearrangeHeros();
			resetOpButtons();
		}
	}
	
	/// <summary>
	/// For N taken seats, parents the models of seats 0 to N-1 to their seats, resets their local
	/// position and scale, and tilts them 90 degrees. It expects every one of those slots to hold a
	/// model.
	/// </summary>
	private void rearrangeHeros() {
		for(int i=0;i<ArrangeData.getTakenSeatCount();++i) {
			characters[i].parent=seats[i].transform;
			characters[i].localPosition=Vector3.zero;
			characters[i].localScale=Vector3.one;
			characters[i].localRotation=Quaternion.Euler(90,0,0);
			characters[i].GetComponent<HeroStandBy>().changeLayerTo(19);
		}
		
		// Built from GameData rather than from the models, so it matches the last server state.
		orderDic=new Dictionary<int,long>();
		foreach(ArrangeHero aHero in GameData.singleTon().arrangeData.arrangeHeroes) {
			if(aHero.heroId!=-1) {
				orderDic[aHero.order]=aHero.arrangeID;
			}
		}
	}
	
	/// <summary>
	/// At most one button is shown: the one whose index equals the taken count, which is the first
	/// empty seat, set to add state. With 3 of 5 seats taken, button 3 appears; with every unlocked
	/// seat taken, none does.
	/// </summary>
	private void resetOpButtons() {
		hideOpButtons();
		if(ArrangeData.getTakenSeatCount()<GameData.singleTon().arrangeData.arrangeHeroes.Count) {
			opButtons[ArrangeData.getTakenSeatCount()].gameObject.SetActive(true);
			opButtons[ArrangeData.getTakenSeatCount()].setSeatState(1);
		}
	}
	
	/// <summary>
	/// Also removes the selection effect, if one exists.
	/// </summary>
	private void hideOpButtons() {
		for(int i=0;i<opButtons.Length;++i) {
			opButtons[i].gameObject.SetActive(false);
		}
		if(currentChooseEffect!=null) {
			Destroy(currentChooseEffect);
			currentChooseEffect=null;
		}
	}
	
	public void showBoard() {
		// isBoardShowed and operation are set before updateArmy, so its guard passes and it does a
		// full rebuild. The operate camera then replaces the show camera and the standing
		// characters.
		isBoardShowed=true;
		operation=0;
		updateArmy();
		showCam.enabled=false;
		showedCharacters.SetActive(false);
		operateCam.enabled=true;
		
		boardAniCom.gameObject.SetActive(true);
		boardAniCom.Play("paizhen_open");
		maskFader.gameObject.SetActive(true);
		maskFader.excute(true);
		mainButtons.SetActive(false);
		
		StartCoroutine(delayShowBoard());
		
		// During the guide the board takes no drag or tap input.
		if(GuideMananger.Instance.Enabled) {
			disableTap();
		} else {
			enableTap();
		}
	}
	
	/// <summary>
	/// Waits 0.3 seconds for the opening animation, then fades in the seat signs and effects and
	/// shows the counters and add button. During the guide the board becomes the guide's target.
	/// </summary>
	private IEnumerator delayShowBoard() {
		yield return new WaitForSeconds(0.3f);
		seatSign.excute(true);
		effectFader.gameObject.SetActive(true);
		effectFader.excute(true);
		
		returnBtn.SetActive(true);
		numberPart.SetActive(true);
		lockContainer.SetActive(true);
		openLabelContainer.SetActive(true);
		checkSignContainer.SetActive(true);
		
		resetOpButtons();
		
		if(GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget=gameObject;
			GuideMananger.Instance.ShowGuide();
		}
	}
	
	/// <summary>
	/// Hands the guide target back to funcMgr and clears the flags, so updateArmy ignores data
	/// until showBoard runs again.
	/// </summary>
	private void hideBoard() {
		GuideMananger.Instance.ActionTarget=funcMgr.gameObject;
		isBoardShowed=false;
		operation=-1;
		
		seatSign.excute(false);
		effectFader.excute(false);
		maskFader.excute(false);
		hideOpButtons();
		returnBtn.SetActive(false);
		numberPart.SetActive(false);
		lockContainer.SetActive(false);
		openLabelContainer.SetActive(false);
		checkSignContainer.SetActive(false);
		
		
		StartCoroutine(delayHideBoard());
	}
	
	/// <summary>
	/// The show camera and characters return while the close animation plays. After 0.5 seconds the
	/// operate camera and board turn off and the main buttons come back.
	/// </summary>
	private IEnumerator delayHideBoard() {
		maskFader.gameObject.SetActive(false);
		effectFader.gameObject.SetActive(false);
		
		showedCharacters.SetActive(true);
		boardAniCom.Play("paizhen_close");
		showCam.enabled=true;
		yield return new WaitForSeconds(0.5f);
		operateCam.enabled=false;
		boardAniCom.gameObject.SetActive(false);
		mainButtons.SetActive(true);
		
		if(GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ShowGuide();
		}	
	}
	
	/// <summary>
	/// Linear search of characters by reference; returns -1 when the transform is not a seated
	/// model.
	/// </summary>
	private int indexOfTransform(Transform pTrans) {
		for(int i=0;i<characters.Length;++i) {
			if(pTrans==characters[i]) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Tweens both models to each other's seats and swaps them in characters and orderDic, so the
	/// request carries the new seat-to-arrangeID map. For example, with currentOrder 1 and pIndex
	/// 3, the model from seat 1 moves to seat 3 and orderDic[1] and orderDic[3] trade values.
	/// Dragging stays off until updateArmy runs.
	/// </summary>
	private void switchSeat(int pIndex) {
		Debugger.print("switch IIIIII :: "+pIndex);
		hideOpButtons();
		iTween.MoveTo(characters[currentOrder].gameObject,seats[pIndex].position,0.3f);
		iTween.MoveTo(characters[pIndex].gameObject,seats[currentOrder].position,0.3f);
		Transform tempTrans=characters[pIndex];
		characters[pIndex]=characters[currentOrder];
		characters[currentOrder]=tempTrans;
		long tempArrangeID=orderDic[pIndex];
		orderDic[pIndex]=orderDic[currentOrder];
		orderDic[currentOrder]=tempArrangeID;
		currentOrder=-1;
		dragTapCom.enabled=false;
		StartCoroutine(delaySendSwitch());
	}
	
	/// <summary>
	/// Waits out the 0.3 second tweens before showing the waiting pop-up and sending.
	/// </summary>
	private IEnumerator delaySendSwitch() {
		yield return new WaitForSeconds(0.3f);
		PopViewManager.showWaiting(true);
		ArmyDataRequester.requestSwitchSeatsData(orderDic);
	}
	
	/// <summary>
	/// Handles the switch answer. operation 0 makes the next updateArmy rebuild everything, and a
	/// command carrying the answer's requestCMD is sent on.
	/// </summary>
	private void switchHero() {
		resetOpButtons();
		operation=0;
		PopViewManager.showWaiting(false);
		JSONObject switchCmd=new JSONObject();
		switchCmd.AddField("cmd",GameData.singleTon().switchSeatsData.requestCMD);
		GameData.singleTon().sendJSON(switchCmd);
	}
	
	/// <summary>
	/// Changes the hero in seat currentOrder, which was set when its detail view opened.
	/// </summary>
	private void sendReplaceHero(int pHeroID) {
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroChangeData(pHeroID,currentOrder);
	}
	
	/// <summary>
	/// Only records the kind of change; the model itself is built in updateArmy.
	/// </summary>
	private void replaceHero() {
		PopViewManager.showWaiting(false);
		operation=1;
	}
	
	private void sendAddHero(int pHeroID) {
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroAddData(pHeroID);
	}
	
	private void addHero() {
		PopViewManager.showWaiting(false);
		operation=2;
	}
	
	private void checkDetailFirst() {
		openHeroDetail(0);
	}
	
	/// <summary>
	/// Input stays off until the view closes. Its left button opens the change list and its right
	/// button opens the information view for this seat.
	/// </summary>
	private void openHeroDetail(int pIndex) {
		disableTap();
		currentOrder=pIndex;
		ArrangeHero aHero=ArrangeData.getArrangeHeroByOrder(currentOrder);
		currentHeroID=aHero.heroId;
		View_HeroDetail tempView=PopViewManager.openView_HeroDetail(currentHeroID,aHero.level,aHero.finalAttribute,Localization.instance.Get("HeroList_Change") as string,Localization.instance.Get("HeroList_Check") as string,true);
		tempView.leftFunctionEvent+=openChangeHero;
		tempView.rightFunctionEvent+=openHeroInformation;
		tempView.closeEvent+=enableTap;
	}
	
	private void showAddHero() {
		openAddHero(0);
	}
	
	/// <summary>
	/// Seats are hidden while the list is open and shown again when it closes. Choosing a hero
	/// sends the add request.
	/// </summary>
	private void openAddHero(int pIndex) {
		hideBoardCharacters();
		View_HeroList tempView=PopViewManager.openView_HeroList(View_HeroListType.Join);
		tempView.chooseEvent+=sendAddHero;
		tempView.closeEvent+=showBoardCharacters;
		if(GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget=tempView.gameObject;
		}
	}
	
	private void openChangeHero() {
		hideBoardCharacters();
		View_HeroList tempView=PopViewManager.openView_HeroList(View_HeroListType.Change,currentHeroID);
		tempView.chooseEvent+=sendReplaceHero;
		tempView.closeEvent+=showBoardCharacters;
	}
	
	/// <summary>
	/// isDetailShowed stops updateArmy from rebuilding the board until the view closes.
	/// </summary>
	private void openHeroInformation() {
		hideBoardCharacters();
		isDetailShowed=true;
		View_HeroShow showView=PopViewManager.openView_HeroShow(currentOrder,View_HeroShowType.Army);
		showView.closeEvent+=showBoardCharacters;
		if(GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget=showView.gameObject;
		}
	}
	
	/// <summary>
	/// Re-enables dragging, except during the guide, where the board becomes the guide's target
	/// instead.
	/// </summary>
	private void showBoardCharacters() {
		isDetailShowed=false;
		for(int i=0;i<seats.Length;++i) {
			seats[i].gameObject.SetActive(true);
		}
		dragTapCom.enabled=true;
		if(GuideMananger.Instance.Enabled) {
			GuideMananger.Instance.ActionTarget=gameObject;
			dragTapCom.enabled=false;
		}
	}
	
	private void hideBoardCharacters() {
		for(int i=0;i<seats.Length;++i) {
			seats[i].gameObject.SetActive(false);
		}
		dragTapCom.enabled=false;
	}
}
