/*
 * Drives a cooking screen where the player picks a deployed hero and a wine to feed it. Start
 * builds one hero cell per taken seat and asks the server for the wine list. Replies arrive
 * through GameData events registered in OnEnable, which call refreshWineList,
 * refreshHeroInformation or excuteFinish. The scene is also the wine table's delegate, so wines
 * must be filled before the table reloads. heroID and currentIndex start at -1 and hold the chosen
 * hero and the highlighted wine row; a cook request sends both, and its reply refreshes the wine
 * list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookScene : MonoBehaviour ,OWTableViewDelegate
{
	public UIImageButton chooseButton;
	public GameObject givePart;
	public TweenPosition heroBoardTweenPos;
	public OWTableView wineTable;
	public Transform[] armyHeroPositions;
	public UILabel labelName;
	public UISprite spriteHeroIcon;
	public UILabel labelLevel;
	public UILabel labelEXP;
	public UISlider sliderExp;
	public StarSignView starSign;
	public GameObject emptySign;
	//========================================================================
	private List<ArmyHeroCell> heros;
	/// <summary>
	/// -1 means no hero chosen yet; refreshHeroInformation then only refreshes the seat cells and
	/// leaves the detail labels alone.
	/// </summary>
	private int heroID = -1;
	private List<WineData> wines;
	/// <summary>
	/// Index into both the table's cells and wines for the highlighted wine; -1 means none, so
	/// chooseWine has nothing to unhighlight.
	/// </summary>
	private int currentIndex = -1;

//========================================================================

	void OnEnable()
	{
		// The same delegates are removed in OnDisable, so a disabled scene gets no callbacks.
		GameData.singleTon ().registerEvent (CommandName.playerHeroData, refreshHeroInformation);
		GameData.singleTon ().registerEvent (CommandName.ActivityCookCheckData, refreshWineList);
		GameData.singleTon ().registerEvent (CommandName.ActivityCookExecuteData, excuteFinish);
	}
	
	void OnDisable()
	{
		GameData.singleTon ().unregisterEvent (CommandName.playerHeroData, refreshHeroInformation);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityCookCheckData, refreshWineList);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityCookExecuteData, excuteFinish);
	}
	
	// Use this for initialization
	void Start ()
	{
		heros = new List<ArmyHeroCell> ();
		// armyHeroPositions must hold at least as many entries as there are taken seats, since
		// cell tCounter takes position tCounter.
		for (int tCounter = 0; tCounter < ArrangeData.getTakenSeatCount(); tCounter++) 
		{
			ArmyHeroCell tArmyHeroCell = NGUITools.AddChild (heroBoardTweenPos.gameObject, Resources.Load ("View_UI/View_Activities/View_Cook/ArmyHeroCell") as GameObject).GetComponent<ArmyHeroCell> ();
			tArmyHeroCell.transform.localPosition = armyHeroPositions[tCounter].localPosition;
			tArmyHeroCell.index = tCounter;
			tArmyHeroCell.chooseEvent += chooseHero;
			heros.Add(tArmyHeroCell);
		}
		refreshHeroInformation ();
		PopViewManager.showWaiting (true);
		ActivityCookCheckDataHandler.requestActivityCookCheckData ();
	}
	
	private void refreshHeroInformation()
	{
		// heros was built in Start with one cell per seat taken at that time, so this loop expects
		// that count unchanged.
		for (int tCounter = 0; tCounter < ArrangeData.getTakenSeatCount(); tCounter++) 
		{
			ArrangeHero tArrangeHero = ArrangeData.getArrangeHeroByOrder(tCounter);
			heros[tCounter].configArmyHeroCell(tArrangeHero.heroId);
		}
		if (heroID == -1) 
		{
			return;
		}
		PlayerHero tPlayerHero = PlayerHeroData.getPlayerHeroData (GameData.singleTon ().playerHeroData, heroID);
		HeroData tHeroData = HeroPrototype.getHeroPrototype (GameData.singleTon ().heroPrototype, heroID);
		int tEXP = ExpPrototype.getExpByIDAndLevel (tHeroData.expID, tPlayerHero.heroLevel);
		labelName.text = tPlayerHero.heroFinalName;
		labelName.color = NounMapper.getColorByQuality (tHeroData.quality);
		labelName.effectColor = UsefulMath.getColorByFactor (labelName.color, 0.8f);
		spriteHeroIcon.atlas = ResourceLoader.loadAtlasByItemType (ItemType.hero);
		spriteHeroIcon.spriteName = tHeroData.imageName;
		labelLevel.text = "Lv." + tPlayerHero.heroLevel.ToString ();
		labelEXP.text = tPlayerHero.exp.ToString () + "/" + tEXP.ToString ();
		// A zero requirement would make the division below give NaN or infinity, so the bar is set
		// empty instead; otherwise, for example, 30 of 120 EXP gives 0.25.
		if (tEXP == 0) 
		{
			sliderExp.sliderValue = 0;
		}
		else
		{
			sliderExp.sliderValue = (float)(tPlayerHero.exp) / (float)tEXP;
		}
		starSign.setStarNumber (tHeroData.quality);
	}
	
	private void refreshWineList()
	{
		PopViewManager.showWaiting (false);
		// wines must be assigned before reloadData, since the table calls numberOfCellInTableView
		// and configCellAtIndex, which read it.
		wines = GameData.singleTon ().activityCookCheckData.wines;
		if (wines.Count > 0) {
						chooseButton.setImageName ("button_1", "button_1_liang");
						chooseButton.GetComponent<UIButtonMessage> ().enabled = true;
						wineTable.setDelegate (this);
						wineTable.reloadData ();
						// Reset before chooseWine(0) so it does not try to unhighlight a row of
						// the previous list; the first wine is then highlighted.
						currentIndex = -1;
						chooseWine (0);
				} else {
						chooseButton.setImageName ("button_1_off", "button_1_off");
						chooseButton.GetComponent<UIButtonMessage> ().enabled = false;
						wineTable.setDelegate (this);
						wineTable.reloadData ();
				}
		// Shown only for an empty list, when the cook button is greyed and its UIButtonMessage
		// disabled above.
		emptySign.SetActive (wines.Count <= 0);
	}
	
	private void showHeroBoard()
	{
		heroBoardTweenPos.enabled = true;
		heroBoardTweenPos.Play (true);
	}
	private void hideHeroBoard()
	{
		heroBoardTweenPos.Play (false);
	}
	
	private void chooseHero(int pIndex)
	{
		hideHeroBoard ();
		givePart.SetActive (true);
		ArrangeHero tArrangeHero = ArrangeData.getArrangeHeroByOrder (pIndex);
		heroID = tArrangeHero.heroId;
		refreshHeroInformation ();
	}
	
	private void chooseWine(int pIndex)
	{
		WineCell tWineCell = null;
		if (currentIndex != -1) 
		{
			tWineCell = (WineCell)wineTable.getCells () [currentIndex];
			tWineCell.setChoosed (false);
		}
		currentIndex = pIndex;
		tWineCell = (WineCell)wineTable.getCells () [currentIndex];
		tWineCell.setChoosed (true);
	}
	
	private void excuteCook(string pModeStr)
	{
		// Refuses with a localized error when no wine is left; pModeStr must be an integer string,
		// because int.Parse throws otherwise.
		if (wines.Count <= 0) {
						PopViewManager.showError (true, Localization.instance.Get ("Activity_NoMoreWin"), false, false);
						return;
				}
		PopViewManager.showWaiting (true);
		ActivityCookExecuteDataHandler.requestActivityCookExecuteData (heroID, wines [currentIndex].wineLevel, int.Parse (pModeStr));
	}
	
	private void excuteFinish()
	{
		PopViewManager.showWaiting (false);
		GameData.singleTon ().currentSoundMgr.playSystemSound (SystemSoundType.System_CookFinish);
		// Rebuilds the table from activityCookCheckData and reselects the first wine.
		refreshWineList ();
	}
		
	private void exit()
	{
		GameData.singleTon ().currentSceneMgr.loadScene ("land_0");
	}

	//===========================

	public int numberOfCellInTableView (UITable table)
	{
		return wines.Count;
	}

	/// <summary>
	/// Each call makes a new WineCell under the table and subscribes chooseWine, so tapping a cell
	/// highlights it.
	/// </summary>
	public OWTableViewCell configCellAtIndex (UITable table, int index)
	{
			WineCell wineCell = NGUITools.AddChild(table.gameObject, Resources.Load ("View_UI/View_Activities/View_Cook/WineCell") as GameObject).GetComponent<WineCell>();
			wineCell.configWineCell(wines [index].wineLevel, wines [index].exp);
			wineCell.chooseEvent+=chooseWine;
			return wineCell;
	}
}
