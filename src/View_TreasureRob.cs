/*
 * Shows the outcome of a piece search from GameData.skillFindPieceData, with one panel per
 * outcome. Type 0 is a treasure to claim, type 1 an NPC keeper and type 2 another player. Robbing
 * sets isRobbingNPC or isRobbingPlayer and requests the battle; View_TreasureHunt reads those
 * flags when it is initialised again. Checking the player requests their data. When that data
 * arrives, the view sets isCheckPlayer and loads CheckScene, and on return View_TreasureHunt
 * reopens this view.
 */
using UnityEngine;

public class View_TreasureRob : BaseView
{
	public GameObject treasurePart;	// 宝物部分的 GUI
	public GameObject keeperPart;	// 守卫部分的 GUI
	public GameObject playerPart;	// 玩家部分的 GUI

	public UISprite spriteIcon;	// 头像
	public UILabel labelName;	// 名字
	
	SkillFindPieceData findData;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.battleStageDetailData, startGame);
		GameData.singleTon().registerEvent(CommandName.checkPlayerData, playerFormationBack);
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.battleStageDetailData, startGame);
		GameData.singleTon().unregisterEvent(CommandName.checkPlayerData, playerFormationBack);
	}

	public override void closeView()
	{
		GameData.singleTon().isTreasureRob = false;
		GameData.singleTon().isCheckPlayer = false;

		base.closeView();
	}

	/* 初始化抢夺界面  */
	public void initView_TreasureRob()
	{
		// 将主界面提前
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -600.0f);

		showFindResult();
	}

	/* 显示寻宝的结果  */
	void showFindResult()
	{
		// All panels are hidden first, so a type outside 0 to 2 shows none.
		treasurePart.SetActive(false);
		keeperPart.SetActive(false);
		playerPart.SetActive(false);

		findData = GameData.singleTon().skillFindPieceData;

		// 宝藏
		if (findData.type == 0)
		{
			treasurePart.SetActive(true);
			keeperPart.SetActive(false);
			playerPart.SetActive(false);

			// A found treasure changes the player's pieces, so piece data is requested again.
			PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerPieceData);
		}
		// NPC
		else if (findData.type == 1)
		{
			treasurePart.SetActive(false);
			keeperPart.SetActive(true);
			playerPart.SetActive(false);
		}
		// 玩家
		else if (findData.type == 2)
		{
			treasurePart.SetActive(false);
			keeperPart.SetActive(false);
			playerPart.SetActive(true);

			HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, findData.targetHeroID);
			spriteIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
			spriteIcon.spriteName = heroData.imageName;
			labelName.text = findData.targetName;
		}
	}

	/* 抢夺  */
	void rob()
	{
		// Cleared so that coming back from the battle does not reopen this view through
		// View_TreasureHunt.
		GameData.singleTon().isCheckPlayer = false;

		// NPC
		if (findData.type == 1)
		{
			PopViewManager.showWaiting(true);

			GameData.singleTon().isRobbingNPC = true;
			BattleDataRequester.requestBattleNPCData(findData.pieceID);
		}
		// 玩家
		else if (findData.type == 2)
		{
			PopViewManager.showWaiting(true);

			GameData.singleTon().isRobbingPlayer = true;
			BattleDataRequester.requestBattlePlayerData(findData.pieceID, findData.targetPlayerID);
		}
	}

	/* 查看玩家阵容  */
	void checkPlayer()
	{
		CommonDataRequester.requestCheckPlayerData(findData.targetPlayerID);
	}

	/* 领取宝藏  */
	void checkTreasure()
	{
		// Only the first pending battle reward is taken and shown, and only if it is an
		// ObtainItemMessage; the view closes either way.
		if (GameData.singleTon().battleRewards.Count > 0)
		{
			object itemMessage = GameData.singleTon().battleRewards[0];
			GameData.singleTon().battleRewards.RemoveAt(0);

			if (itemMessage is ObtainItemMessage)
			{
				ObtainItemMessage.showObtainItem((ObtainItemMessage)itemMessage, null);
			}
		}

		this.closeView();
	}

	void playerFormationBack()
	{
		GameData.singleTon().isCheckPlayer = true;
		GameData.singleTon().currentSceneMgr.loadScene("CheckScene");
	}

	void startGame()
	{
		// startGame runs on battleStageDetailData and only resets these flags.
		GameData.singleTon().isReplay = false;
		GameData.singleTon().focusChapter = false;
		
		GameData.singleTon().isFightingThrough = false;
	}
}
