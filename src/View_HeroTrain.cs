/*
 * Trains one hero's base attributes in two steps. A train request, normal or advanced and one or
 * ten, returns a pending change that is shown as signed differences and a potential cost. Then
 * resume or accept sends a process request with flag 0 or 1, and its reply supplies the new
 * attributes and remaining potential. oldAttribute and oldPotential hold the baseline between
 * these replies. The pending state is also written into the cached PlayerHero, so reopening the
 * view for that hero restores it. Contribution and gold labels follow their own data events.
 */
using UnityEngine;

public class View_HeroTrain : BaseView
{
	public UISprite heroImage;
	public UILabel heroName;
	public UILabel bApLabel;
	public UILabel bDpLabel;
	public UILabel bHpLabel;
	public UILabel bMpLabel;
	public UILabel apChangeLabel;
	public UILabel dpChangeLabel;
	public UILabel hpChangeLabel;
	public UILabel mpChangeLabel;
	public UILabel potentialLabel;
	public UILabel contributionLabel;
	public UILabel consumeLabel;
	public UILabel goldLabel;

	public GameObject trainButtons;
	public GameObject makeSureButtons;
	public GameObject changeValuePart;

	private int trainHeroID;
	private int oldPotential;
	private HeroAttribute oldAttribute;

	/// <summary>
	/// Gold is filled at once from cached player data. Contribution is only requested here and is
	/// filled when its data event calls fillContribution.
	/// </summary>
	void OnEnable()
	{
		refreshContribution();
		fillGold();

		GameData.singleTon().registerEvent(CommandName.playerContributionData, fillContribution);
		GameData.singleTon().registerEvent(CommandName.playerData, fillGold);
		GameData.singleTon().registerEvent(CommandName.heroTrainProcessData, showTrainResult);
		GameData.singleTon().registerEvent(CommandName.heroTrainResultData, showTrainReadyResult);
	}
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerContributionData, fillContribution);
		GameData.singleTon().unregisterEvent(CommandName.playerData, fillGold);
		GameData.singleTon().unregisterEvent(CommandName.heroTrainProcessData, showTrainResult);
		GameData.singleTon().unregisterEvent(CommandName.heroTrainResultData, showTrainReadyResult);
	}

	public void initView_HeroTrain(int pHeroID)
	{
		trainHeroID = pHeroID;
		HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, pHeroID);
		PlayerHero playerHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, pHeroID);
		ArrangeHero arrangeHero = ArrangeData.getArrangeHeroByHeroID(pHeroID);

		heroImage.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		heroImage.spriteName = heroData.imageName;
		heroName.text = playerHero.heroFinalName;
		heroName.color = NounMapper.getColorByQuality(heroData.quality);
		heroName.effectColor = UsefulMath.getColorByFactor(heroName.color, 0.8f);

		oldAttribute = playerHero.baseAttribute;
		oldPotential = playerHero.potential;

		bApLabel.text = oldAttribute.ap.ToString();
		bDpLabel.text = oldAttribute.dp.ToString();
		bHpLabel.text = oldAttribute.hp.ToString();
		bMpLabel.text = oldAttribute.mp.ToString();

		// A hero with isTraining 1 reopens showing its pending result. For example, with 120
		// potential and a cost of 30, the labels show 90 remaining and 30 consumed. Any other
		// isTraining value leaves the button groups as the prefab set them.
		if (playerHero.isTraining == 0)
		{
			trainButtons.SetActive(true);
			makeSureButtons.SetActive(false);
			changeValuePart.SetActive(false);
			potentialLabel.text = oldPotential.ToString();
			consumeLabel.text = "0";
		}
		else if (playerHero.isTraining == 1)
		{
			trainButtons.SetActive(false);
			makeSureButtons.SetActive(true);
			changeValuePart.SetActive(true);
			
			TrainAttribute trainAttribute = playerHero.trainAttribute;

			writeChangedLabel(apChangeLabel, trainAttribute.apChanged);
			writeChangedLabel(dpChangeLabel, trainAttribute.dpChanged);
			writeChangedLabel(hpChangeLabel, trainAttribute.hpChanged);
			writeChangedLabel(mpChangeLabel, trainAttribute.mpChanged);

			potentialLabel.text = (oldPotential - trainAttribute.potentialConsume).ToString();
			consumeLabel.text = trainAttribute.potentialConsume.ToString();
		}
		fillContribution();
		fillGold();
	}

	/// <summary>
	/// In the four train requests, the first flag is 0 for one and 1 for ten, and the second is 0
	/// for normal and 1 for advanced.
	/// </summary>
	private void normalTrainOne()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroTrainResultData(trainHeroID, 0, 0);
	}
	private void normalTrainTen()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroTrainResultData(trainHeroID, 1, 0);
	}
	private void advancedTrainOne()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroTrainResultData(trainHeroID, 0, 1);
	}
	private void advancedTrainTen()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroTrainResultData(trainHeroID, 1, 1);
	}
	/// <summary>
	/// Zero hides the label. A positive value shows in green with a plus and a negative one in red
	/// with a minus, using the absolute value; for example, -7 shows red "-7".
	/// </summary>
	private void writeChangedLabel(UILabel pChangedLabel, int pValue)
	{
		pChangedLabel.gameObject.SetActive(false);

		if (pValue != 0)
		{
			pChangedLabel.gameObject.SetActive(true);

			string symbol = string.Empty;
			if (pValue > 0)
			{
				symbol = "+";
				pChangedLabel.color = Color.green;
			}
			else
			{
				symbol = "-";
				pChangedLabel.color = Color.red;
			}
			pChangedLabel.text = symbol + Mathf.Abs(pValue);
		}
	}
	/// <summary>
	/// The remaining potential is computed from the stored oldPotential, not from the reply. The
	/// matching cached hero record is written back at index i with isTraining 1 and this
	/// trainAttribute, which is what initView_HeroTrain reads on reopening.
	/// </summary>
	private void showTrainReadyResult()
	{
		PopViewManager.showWaiting(false);

		trainButtons.SetActive(false);
		makeSureButtons.SetActive(true);
		changeValuePart.SetActive(true);
		TrainAttribute trainAttribute = GameData.singleTon().heroTrainResultData.trainAttribute;
		writeChangedLabel(apChangeLabel, trainAttribute.apChanged);
		writeChangedLabel(dpChangeLabel, trainAttribute.dpChanged);
		writeChangedLabel(hpChangeLabel, trainAttribute.hpChanged);
		writeChangedLabel(mpChangeLabel, trainAttribute.mpChanged);

		refreshContribution();

		potentialLabel.text = (oldPotential - trainAttribute.potentialConsume).ToString();
		consumeLabel.text = trainAttribute.potentialConsume.ToString();

		for (int i = 0; i < GameData.singleTon().playerHeroData.playerHeroes.Count; i ++)
		{
			PlayerHero playerHero = GameData.singleTon().playerHeroData.playerHeroes[i];
			if (playerHero.heroID == GameData.singleTon().heroTrainResultData.heroID)
			{
				playerHero.isTraining = 1;
				playerHero.trainAttribute = trainAttribute;
				GameData.singleTon().playerHeroData.playerHeroes[i] = playerHero;
			}
		}
	}
	/// <summary>
	/// The reply's attributes and available potential become the new baseline for the next train
	/// result. The cached record only has isTraining cleared; its baseAttribute is not changed
	/// here.
	/// </summary>
	private void showTrainResult()
	{
		PopViewManager.showWaiting(false);

		trainButtons.SetActive(true);
		makeSureButtons.SetActive(false);
		changeValuePart.SetActive(false);

		oldAttribute = GameData.singleTon().heroTrainProcessData.newAttribute;
		bApLabel.text = oldAttribute.ap.ToString();
		bDpLabel.text = oldAttribute.dp.ToString();
		bHpLabel.text = oldAttribute.hp.ToString();
		bMpLabel.text = oldAttribute.mp.ToString();

		oldPotential = GameData.singleTon().heroTrainProcessData.availabelPotential;
		potentialLabel.text = oldPotential.ToString();
		consumeLabel.text = "0";

		for (int i = 0; i < GameData.singleTon().playerHeroData.playerHeroes.Count; i ++)
		{
			PlayerHero playerHero = GameData.singleTon().playerHeroData.playerHeroes[i];
			if (playerHero.heroID == GameData.singleTon().heroTrainProcessData.heroID)
			{
				playerHero.isTraining = 0;
				GameData.singleTon().playerHeroData.playerHeroes[i] = playerHero;
			}
		}
	}

	private void refreshContribution()
	{
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerContributionData);
	}
	private void fillContribution()
	{
		contributionLabel.text = GameData.singleTon().playerContributionData.currentContribution.ToString();
	}
	/// <summary>
	/// Gold is shown in the short form from NounMapper.getShortNumber.
	/// </summary>
	private void fillGold()
	{
		goldLabel.text = NounMapper.getShortNumber(GameData.singleTon().playerData.gold);
	}
	/// <summary>
	/// resume and accept send the same process request and differ only in the flag, 0 or 1.
	/// </summary>
	private void resume()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroTrainProcessData(trainHeroID, 0);
	}
	private void accept()
	{
		PopViewManager.showWaiting(true);
		HeroDataRequester.requestHeroTrainProcessData(trainHeroID, 1);
	}
}
