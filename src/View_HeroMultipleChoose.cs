/*
 * Lists the player's heroes of quality 3 or more that have state 0 in a paged table, and sends
 * decompose requests for them. initView_HeroMultipleChoose requests fresh hero data. The
 * playerHeroData event then calls refreshList, which filters the heroes and reloads the table, and
 * the table calls back through the PageTableViewDelegate methods. Choosing a cell asks for
 * confirmation and then sends the decompose request, with the waiting indicator shown until
 * heroDecomposeData arrives.
 */
using UnityEngine;
using System.Collections.Generic;


public class View_HeroMultipleChoose : BaseView , PageTableViewDelegate{

	public PageTableView heroTable;
	public UILabel labelPage;	
	public UILabel labelChoosed;
	
	public event EventWithLongList sureEvent;
	
	List<PlayerHero> heros;
	int currentIndex;
	/// <summary>
	/// Hero indexes marked as chosen; sure sends this list, and it decides each cell's chosen sign.
	/// </summary>
	List<long> choosedIndexes;
	
	bool turningEnable = true;
	
	void OnEnable(){
		FingerGestures.OnSwipe += swipeToTurnPage;
		GameData.singleTon().registerEvent(CommandName.playerHeroData,refreshList);
		GameData.singleTon().registerEvent(CommandName.heroDecomposeData, decomposeFinish);
	}
	
	void OnDisable(){
		FingerGestures.OnSwipe -= swipeToTurnPage;
		GameData.singleTon().unregisterEvent(CommandName.playerHeroData,refreshList);
		GameData.singleTon().unregisterEvent(CommandName.heroDecomposeData, decomposeFinish);
	}

	public void initView_HeroMultipleChoose () {
		transform.localPosition = new Vector3(0,0,-700);
		base.initView();
		choosedIndexes = new List<long>();
		heroTable.setDelegate(this, 4, 1);
		refreshHeroData();
	}
	
	void refreshHeroData(){
		// The waiting indicator stays up until refreshList runs on the playerHeroData event.
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerHeroData);
	}
	
	void refreshList(){
		PopViewManager.showWaiting(false);
		heros = new List<PlayerHero>();
		foreach(PlayerHero _hero in GameData.singleTon().playerHeroData.playerHeroes){
			// Keeps heroes whose prototype quality is at least 3 and whose state is 0. Heroes with
			// state 1, which checkHero looks up in ArrangeData, are excluded.
			if(HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, _hero.heroID).quality >= 3 && _hero.state == 0){
				heros.Add(_hero);
			}		
		}
		heroTable.reloadData();
	}
	
	void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
        if (!turningEnable)
        {
            return;
        }
        // Swipes that start in the top or bottom 15% of the screen are ignored: with a height of
        // 1000, only starts between 150 and 850 turn the page.
        if(startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f){
        	return;
        }	
        if (direction == FingerGestures.SwipeDirection.Left)
        {
            heroTable.nextPage();
        }
        else if (direction == FingerGestures.SwipeDirection.Right)
        {
            heroTable.lastPage();
        }

	}
	
	void enableTurn(){
		turningEnable = true;
	}
	
	void disableTurn(){
		turningEnable = false;
	}
	
    void sure()
    {
        if (sureEvent != null)
        {
            sureEvent(choosedIndexes);
        }
    }
    	
	void chooseHero(int pIndex , bool pChoosed){
		// The chosen flag is not used; the click only records the hero's position in heros and
		// asks for confirmation.
		currentIndex = pIndex;
		sureDecompose();
	
	}
	
	void checkHero(int pIndex){
		
		currentIndex = pIndex;
		PlayerHero _hero = heros[currentIndex];
		HeroAttribute _attribute = _hero.baseAttribute;
		// A hero with state 1 shows its final attribute from ArrangeData instead of its base
		// attribute.
		if(_hero.state == 1){
			ArrangeHero _archHero = ArrangeData.getArrangeHeroByHeroID(_hero.heroID);
			_attribute = _archHero.finalAttribute;
		}
		// Page turning stays off until the detail popup's closeEvent calls enableTurn.
		disableTurn();
		View_HeroDetail _hd = PopViewManager.openView_HeroDetail(_hero.heroID , _hero.heroLevel,_attribute,string.Empty,string.Empty,false);
		_hd.transform.localPosition = new Vector3(0,0,transform.localPosition.z - 100);
		_hd.closeEvent += enableTurn;
	}
	
	void sureDecompose(){
		PlayerHero _hero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, heros[currentIndex].heroID);
		HeroData _heroPrototype = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype , heros[currentIndex].heroID);
		string nameWithColor =  NounMapper.getColorStrByQuality(_heroPrototype.quality) +"[" + _hero.heroFinalName +"]";
		TipChooseView _tcv = PopViewManager.showTipChoose(string.Format(Localization.instance.Get("HeroDecompose_Introduction") , nameWithColor ), string.Empty, string.Empty );
		_tcv.sureEvent += decompose;
	}
	
	void decompose(){
		
		// Sends the stored heroIndex of heros[currentIndex]; decomposeFinish hides the waiting
		// indicator when heroDecomposeData arrives.
		PopViewManager.showWaiting(true);
		//Decompose a hero	
		
		HeroDataRequester.requestHeroDecomposeData(heros[currentIndex].heroIndex);
	}
	
	void decomposeFinish(){
		PopViewManager.showWaiting(false);
	}
	
	public int numberOfCellInTableView(PageTableView pPageTable){
		return heros.Count;
	}
	
	public PageTableViewCell configCellAtIndex(PageTableView pPageTable , int pIndex){
		// Each call instantiates a fresh cell from the Resources prefab and subscribes it to this
		// view's handlers.
		View_HeroMultipleCell heroCell = ((GameObject)Instantiate(Resources.Load("View_UI/View_Heroes/View_HeroMultipleChoose/View_HeroMultipleCell"))).GetComponent<View_HeroMultipleCell>();
		heroCell.configView_HeroMultipleCell(heros[pIndex].heroID);
		heroCell.chooseEvent += chooseHero;
		heroCell.checkEvent += checkHero;
		heroCell.setChoosed(choosedIndexes.Contains(heros[pIndex].heroIndex));
		return heroCell;
	} 
	
	public void finishLoad(PageTableView pPageTable , int pNullCount){
		labelChoosed.text = string.Format(Localization.instance.Get("HeroList_AlreadyChoosed") , choosedIndexes.Count);		
		// Shows the current page over the total, or 0/0 when there are no pages.
		if(heroTable.totalPage > 0 ){
			labelPage.text = heroTable.currentPageIndex+"/"+ heroTable.totalPage;
		}else{
			labelPage.text = "0/0";	
		}
	}
}
