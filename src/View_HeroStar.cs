/*
 * Lets the player feed heroes and hero souls into a mantra to gain mantra exp and levels, with a
 * live projection before anything is sent. initView requests mantra, hero and soul data, and the
 * responses fill the middle panel and two tables that share this object as delegate (tab 0 heroes,
 * tab 1 souls). Cell clicks and one-click recycling add exp locally and record chosen ids and
 * counts in heroDic and heroSoulDic. refreshEXP then simulates level-ups up to level 100 and
 * animates them. recycle sends the two dictionaries; upgradeFinish clears them and re-requests
 * mantra data, whose handler plays playEffect and finally resets the projection with
 * fillInformation. reset discards the selection without contacting the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class View_HeroStar : BaseView, OWTableViewDelegate {
	public UIImageButton[] tabs;
	public GameObject toLevelPart;
	public GameObject notEnoughSoulSign;
	public GameObject notEnoughHeroSign;
	public OWTableView heroTable;
	public OWTableView heroSoulTable;
	
	public UILabel labelOldLevel, labelNewLevel;
	public UILabel labelAP, labelDP, labelHP, labelMP;
	public UILabel labelEXP;
	public UISlider sliderEXP;
	
	/// <summary>
	/// Only player heroes with state 0 are listed; the list is rebuilt on each hero data response.
	/// </summary>
	private List<PlayerHero> heros;
	private List<PlayerHeroSoul> heroSouls;
	
	/// <summary>
	/// Stays -1 until the first chooseTab, so the first call has no previous tab to switch off.
	/// </summary>
	private int currentTab = -1;
	
	/// <summary>
	/// Hero id mapped to how many of that hero or soul are selected. These are the maps sent by
	/// recycle and cleared after upgrade or reset.
	/// </summary>
	private Dictionary<int, int> heroDic;
	private Dictionary<int, int> heroSoulDic;
	
	/// <summary>
	/// currentEXP is the projected exp inside newLevel, and needEXP is the exp that level requires.
	/// Both are reset from server data by fillInformation.
	/// </summary>
	private int currentEXP;
	private int needEXP;
	
	private bool hasStar = false;
	
	/* exp:
	 * 0 for hero
	 * 1 for hero soul
	 */
	private int refreshTag;
	
	/// <summary>
	/// oldLevel is the server level, and newLevel is the projected level after feeding.
	/// </summary>
	private int oldLevel;    //mantra old level
	private int newLevel;    //mantra new level after transform
	private MantraData oldMantraData;
	private MantraData newMantraData;
	
	
	/// <summary>
	/// The level shown at the end of the previous refreshEXP. Comparing against it limits the fill
	/// animation to levels gained by the latest click, not all levels since the last reset.
	/// </summary>
	private int fakeOldLevel;
	
	/// <summary>
	/// Tells the first mantra response, which only fills labels, apart from later ones that follow
	/// an upgrade and play the effect.
	/// </summary>
	private bool firstIn = true;
	
	private void OnEnable() 
	{
		GameData.singleTon().registerEvent(CommandName.playerMantraData, refreshMantra);
		GameData.singleTon().registerEvent(CommandName.mantraUpgradeData, upgradeFinish);
		
		GameData.singleTon().registerEvent(CommandName.playerHeroData, refreshHero);
		GameData.singleTon().registerEvent(CommandName.playerHeroSoulData, refreshHeroSoul);
	}
	private void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerMantraData, refreshMantra);
		GameData.singleTon().unregisterEvent(CommandName.mantraUpgradeData, upgradeFinish);
		
		GameData.singleTon().unregisterEvent(CommandName.playerHeroData, refreshHero);
		GameData.singleTon().unregisterEvent(CommandName.playerHeroSoulData, refreshHeroSoul);
	}
	
	//---------------------------------------------------
	//    request data
	//--------------------------------------------------
	
	public override void initView ()
	{
		base.initView ();
		this.transform.localPosition = new Vector3(0, 0, -500);
		heroDic = new Dictionary<int, int>();
		heroSoulDic = new Dictionary<int, int>();
		
		// The overlay is hidden by the hero and soul data handlers.
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerMantraData);
		
		requestData();
		
		// The soul tab (index 1) is shown first.
		chooseTab("1");
	}
	
	
	/**
	 * refresh mantra data
	 * if it is first in, just fill in data into labels
	 * else, play transform effect
	 */
	void refreshMantra()
	{
		// Both branches end in fillInformation: directly here, or after playEffect finishes its
		// animation.
		if(firstIn) //if it is first in
		{
			firstIn = false;
			fillInformation(true);
		}
		else        //press button to make mantra transform
		{
			hasStar = false;
			StartCoroutine(playEffect());
		}
	}
	
	void requestData()
	{
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerHeroData);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerHeroSoulData);
	}
	
	/**
	 * we will weed out the hero that on the team
	 */
	void refreshHero()
	{
		PopViewManager.showWaiting(false);
		// Both tables share the delegate methods, which branch on refreshTag. It must be set
		// before reloadData so the reload reads the right list.
		refreshTag = 0;
		heros = new List<PlayerHero>();
		foreach(PlayerHero hero in GameData.singleTon().playerHeroData.playerHeroes)
		{
			if(hero.state == 0)
				heros.Add(hero);
		}
		
		heroTable.setDelegate(this);
		heroTable.reloadData();
		
		notEnoughHeroSign.SetActive(heros.Count == 0);
	}
	
	void refreshHeroSoul()
	{
		PopViewManager.showWaiting(false);
		refreshTag = 1;
		// The shared soul list is used as is, with no state filtering, unlike heroes.
		heroSouls = GameData.singleTon().playerHeroSoulData.playerHeroSouls;       
		heroSoulTable.setDelegate(this);
		heroSoulTable.reloadData();
		
		notEnoughSoulSign.SetActive(heroSouls.Count == 0);
	}
	
	//----------------------------------------------------------------
	//   execute logic function
	//----------------------------------------------------------------
	void chooseTab(string pTabStr)
	{
		// Clicking the tab that is already active does nothing.
		if(currentTab == int.Parse(pTabStr))
			return;
		
		if(currentTab != -1)
			tabs[currentTab].setImageName("tag_02_off","tag_02_off");
		currentTab = int.Parse(pTabStr);
		tabs[currentTab].setImageName("tag_02_on", "tag_02_on");
		
		heroTable.gameObject.SetActive(false);
		heroSoulTable.gameObject.SetActive(false);
		if(currentTab == 0)
		{
			heroTable.gameObject.SetActive(true);
		}
		else if(currentTab == 1)
		{
			heroSoulTable.gameObject.SetActive(true);
		}
	}
	
	//show the all the number in the middle panel
	void fillInformation(bool pRollNumber = true)
	{
		// Resets the projection to the server state: newLevel and fakeOldLevel both equal
		// oldLevel, and currentEXP and needEXP are reloaded.
		toLevelPart.SetActive(false);
		PlayerMantraData pmd = GameData.singleTon().playerMantraData;
		oldMantraData = MantraPrototype.getMantraDataByLevel(pmd.mantraLevel);
		oldLevel = pmd.mantraLevel;
		newLevel = oldLevel;
		fakeOldLevel = oldLevel;
		
		labelOldLevel.text = "LV." + pmd.mantraLevel;
		labelNewLevel.text = labelOldLevel.text;
		if(!pRollNumber) //this will not roll number
		{
			labelAP.text = oldMantraData.apIncrement.ToString();
			labelDP.text = oldMantraData.dpIncrement.ToString();
			labelHP.text = oldMantraData.hpIncrement.ToString();
			labelMP.text = oldMantraData.mpIncrement.ToString();
		}
		else
		{
			// Rolls from whatever the label currently shows, so the label text must parse as an
			// integer.
			labelAP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelAP.text), oldMantraData.apIncrement, 0.5f);
			labelDP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelDP.text), oldMantraData.dpIncrement, 0.5f);
			labelHP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelHP.text), oldMantraData.hpIncrement, 0.5f);
			labelMP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelMP.text), oldMantraData.mpIncrement, 0.5f);
		}
		
		currentEXP = pmd.currentExp;
		needEXP = oldMantraData.needEXP;
		// Level 100 is treated as the cap: the bar shows full with "Max".
		if(oldLevel >= 100)
		{
			labelEXP.text = "Max";
			sliderEXP.sliderValue = 1;
		}else
		{
			labelEXP.text = currentEXP + " / " + needEXP;
			if(needEXP == 0)
			{
				sliderEXP.sliderValue = 0;
			}
			else if(pRollNumber)
			{
				float tSlideTime = 0.3f;
				sliderEXP.GetComponent<SliderController>().slideTo((float)currentEXP / needEXP, tSlideTime);
			}else
			{
				sliderEXP.sliderValue = (float)currentEXP / needEXP;
			}
		}
		
		if(newLevel > oldLevel)
			toLevelPart.SetActive(true);
	}
	
	//called when the cell is clicked
	void clickCell(int pIndex)
	{
		if(!hasStar)
		{
			hasStar = true;
		}
		int tEXP = 0;
		HeroData tHeroData;
		PlayerHero pHero;
		TransformData tTransformData;
		if(currentTab == 0)
		{
			HeroPrototype tHeroProto = GameData.singleTon().heroPrototype;
			pHero = heros[pIndex];
			tHeroData = HeroPrototype.getHeroPrototype(tHeroProto, pHero.heroID);
			// The exp gained depends only on the hero's quality, through the transform table;
			// souls use heroSoulEXP instead of heroEXP.
			tTransformData = MantraPrototype.getTransformDataByQuality(tHeroData.quality); 
			tEXP = tTransformData.heroEXP;
			// Counts one more of this hero id for the upgrade request.
			if(!heroDic.ContainsKey(tHeroData.heroID))
				heroDic[tHeroData.heroID] = 1;
			else
				heroDic[tHeroData.heroID] ++;
			
		}else if(currentTab == 1)
		{
			HeroPrototype tHeroProto = GameData.singleTon().heroPrototype;
			PlayerHeroSoul heroSoul = heroSouls[pIndex];
			tHeroData = HeroPrototype.getHeroPrototype(tHeroProto, heroSoul.heroID);
			tTransformData = MantraPrototype.getTransformDataByQuality(tHeroData.quality);
			tEXP = tTransformData.heroSoulEXP;
			if(!heroSoulDic.ContainsKey(tHeroData.heroID))
				heroSoulDic[tHeroData.heroID] = 1;
			else
				heroSoulDic[tHeroData.heroID] ++;
		}
		
		// Adds the gained exp to the projected exp, then refreshEXP converts any overflow into
		// levels.
		currentEXP += tEXP;
		refreshEXP();
	}
	
	//one click recycle event
	void clickClearGreenAndWhite()
	{
		// Clears quality 1 and quality 2 together.
		oneClickRecycle(1);
		oneClickRecycle(2);
	}
	void clickClearBlue()
	{
		oneClickRecycle(3);
	}
	
	/// <summary>
	/// Empties every hero and soul cell of the given quality, and adds only exp not already counted
	/// by earlier clicks. Cell i of each table is assumed to match entry i of its list.
	/// </summary>
	void oneClickRecycle(int pQuality)
	{
		int tEXP = 0;
		//clear all this quality hero
		List<OWTableViewCell> tHeroCells = heroTable.getCells();
		for(int i=0;i<heros.Count;i++)
		{
			HeroData tHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, heros[i].heroID);
			View_HeroStarCell tCell = (View_HeroStarCell)tHeroCells[i];
			if(tHeroData.quality == pQuality)
			{
				Debugger.print("clear hero :: " + i);
				tCell.setEmpty();
				if(!heroDic.ContainsKey(tHeroData.heroID))
					tEXP += MantraPrototype.getTransformDataByQuality(tHeroData.quality).heroEXP;
				heroDic[tHeroData.heroID] = 1;
			}
		}
		
		//clear all this quality hero soul
		List<OWTableViewCell> tHeroSoulCells = heroSoulTable.getCells();
		for(int i=0;i<heroSouls.Count;i++)
		{
			HeroData tHeroSoulData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, heroSouls[i].heroID);
			View_HeroStarCell tCell = (View_HeroStarCell)tHeroSoulCells[i];
			if(tHeroSoulData.quality == pQuality)
			{
				Debugger.print("clear hero soul :: " + i);
				tCell.setEmpty();
				if(!heroSoulDic.ContainsKey(tHeroSoulData.heroID))
					tEXP += MantraPrototype.getTransformDataByQuality(tHeroSoulData.quality).heroSoulEXP * heroSouls[i].soulCount;
				else
					tEXP += MantraPrototype.getTransformDataByQuality(tHeroSoulData.quality).heroSoulEXP * (heroSouls[i].soulCount - heroSoulDic[tHeroSoulData.heroID]);
				heroSoulDic[tHeroSoulData.heroID] = heroSouls[i].soulCount;
			}
		}
		
		currentEXP += tEXP;
		refreshEXP();
	}
	
	void refreshEXP()
	{
		// At the cap, extra exp is accumulated but not shown.
		if(newLevel >= 100)
			return;
		
		// Example: at level 5 with need 100 and currentEXP 250, the loop reaches level 6 with 150
		// left. If level 6 needs 120, it reaches level 7 with 30 left. The loop also stops at
		// level 100.
		if(currentEXP >= needEXP) //这个过程只是计算而已
		{
			do{
				newLevel ++;
				currentEXP -= needEXP;
				newMantraData = MantraPrototype.getMantraDataByLevel(newLevel);
				needEXP = newMantraData.needEXP;
			}while(currentEXP >= needEXP && newLevel < 100);
			
			// Stats roll from their shown values to those of the final projected level.
			labelAP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelAP.text), newMantraData.apIncrement, 0.5f);
			labelDP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelDP.text), newMantraData.dpIncrement, 0.5f);
			labelHP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelHP.text), newMantraData.hpIncrement, 0.5f);
			labelMP.GetComponent<NumberRoller>().rollNumber(int.Parse(labelMP.text), newMantraData.mpIncrement, 0.5f);
		}
		
		labelNewLevel.text = "LV." + newLevel;
		
		if(newLevel >= 100)
		{
			labelEXP.text = "Max";
			sliderEXP.sliderValue = 1;
		}
		else
		{
			labelEXP.text = currentEXP + " / " + needEXP;
			if(needEXP == 0)
				sliderEXP.sliderValue = 0;
			else
			{
				// Stops any running fill animation so a new click does not overlap it.
				StopCoroutine("upgradeEffect");
				if(newLevel > fakeOldLevel)//要产生升级效果
				{
					StartCoroutine("upgradeEffect");
				}
				else
					sliderEXP.GetComponent<SliderController>().slideTo((float)currentEXP / needEXP, 0.3f, sliderEXP.sliderValue);
			}
		}
		
		if(newLevel > fakeOldLevel)
			toLevelPart.SetActive(true);
		
		// Records the shown level for comparison on the next click.
		fakeOldLevel = newLevel;
	}
	
	void recycle()
	{
		PopViewManager.showWaiting(true);
		MantraDataRequester.requestMantraUpgradeData(0, heroDic, heroSoulDic);
	}
	void upgradeFinish()
	{
		PopViewManager.showWaiting(false);
		heroDic.Clear();
		heroSoulDic.Clear();
		// The mantra data response reaches refreshMantra, which plays playEffect now that firstIn
		// is false.
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerMantraData);
	}
	/// <summary>
	/// Restores every cell's count and mask, empties both selections and redraws the real server
	/// state without animation.
	/// </summary>
	void reset()
	{
		hasStar = false;
		foreach(View_HeroStarCell tCell in heroTable.getCells())
		{
			tCell.resetNumber();
		}
		foreach(View_HeroStarCell tCell in heroSoulTable.getCells())
		{
			tCell.resetNumber();
		}
		heroDic.Clear();
		heroSoulDic.Clear();
		fillInformation(false);
	}
	
	/// <summary>
	/// For each newly gained level, fills the bar to full over 0.2 s: the first fill starts from
	/// the current value, later fills start from 0. It then slides to the leftover fraction, e.g.
	/// two new levels take 0.4 s before the final slide.
	/// </summary>
	IEnumerator upgradeEffect()
	{
		//逐级播放进度条的加满效果
		int tDeltaLevel = newLevel - fakeOldLevel;
		if(tDeltaLevel >= 1)
		{
			for(int i=0;i<tDeltaLevel;i++)
			{
				if(i == 0)
					sliderEXP.GetComponent<SliderController>().slideTo(1f, 0.2f, sliderEXP.sliderValue);
				else
					sliderEXP.GetComponent<SliderController>().slideTo(1f, 0.2f, 0f);
				yield return new WaitForSeconds(0.2f);
			}
		}
		sliderEXP.GetComponent<SliderController>().slideTo((float)currentEXP / needEXP, 0.2f);
	}
	
	/// <summary>
	/// The stats roll from old level to new level values over (levels gained + 1) × 0.3 s. For
	/// example, level 3 to 5 takes 0.9 s, with one 0.3 s full-bar pass per level gained.
	/// </summary>
	IEnumerator playEffect()
	{
		float tRollTime = (newLevel - oldLevel + 1) * 0.3f;
		if(newLevel != oldLevel)
		{
			// newMantraData is only set once refreshEXP has raised a level, so this roll runs only
			// when the level changed.
			labelAP.GetComponent<NumberRoller>().rollNumber(oldMantraData.apIncrement, newMantraData.apIncrement, tRollTime);
			labelDP.GetComponent<NumberRoller>().rollNumber(oldMantraData.dpIncrement, newMantraData.dpIncrement, tRollTime);
			labelHP.GetComponent<NumberRoller>().rollNumber(oldMantraData.hpIncrement, newMantraData.hpIncrement, tRollTime);
			labelMP.GetComponent<NumberRoller>().rollNumber(oldMantraData.mpIncrement, newMantraData.mpIncrement, tRollTime);
		}
		//逐级播放进度条的加满效果
		for(int i=0;i<newLevel - oldLevel;i++)
		{
			sliderEXP.GetComponent<SliderController>().slideTo(1, 0.3f);
			yield return new WaitForSeconds(0.3f);
		}
		
		//显示进度条经验变化
		sliderEXP.GetComponent<SliderController>().slideTo(Mathf.Clamp((float)currentEXP / needEXP, 0, 1), 0.3f);
		yield return new WaitForSeconds(0.3f);
		
		// Finally resets all labels and the bar to the server state without rolling.
		fillInformation(false);
	}
	
	//----------------------------------------
	//  TableView Delegate
	//----------------------------------------
	//how many number we have
	public int numberOfCellInTableView(UITable table)
	{
		// Both tables ask this method; refreshTag holds whichever list was reloaded last.
		if(refreshTag == 0)
			return heros.Count;
		else
			return heroSouls.Count;
	}
	
	//config cell
	public OWTableViewCell configCellAtIndex(UITable table, int index)
	{
		// A fresh cell is instantiated from the prefab for each index and configured as a hero or
		// soul by refreshTag.
		View_HeroStarCell tCell = NGUITools.AddChild(table.gameObject,(GameObject)Resources.Load("View_UI/View_HeroStar/View_HeroStarCell")).GetComponent<View_HeroStarCell>();
		if(refreshTag == 0)
		{
			tCell.configView_HeroStarCell(heros[index].heroID,false);
		}
		else
		{
			tCell.configView_HeroStarCell(heroSouls[index].heroID,true);
		}
		// Each click reports the cell index back to clickCell.
		tCell.clickEvent += clickCell;
		return tCell;
	}
}
