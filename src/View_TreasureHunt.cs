/*
 * Runs the treasure hunt screen for skill pieces. It requests the player's pieces and lists one
 * row per piece skill. Choosing a row shows that skill's details and lays out its piece cells in a
 * 3, 4 or 5 slot container. Clicking a piece cell asks the server to find that piece, and the
 * answer opens View_TreasureRob. The mix button plays an effect, then requests the mix and
 * refreshes the pieces. The chosen row and several treasure flags live in GameData, so the screen
 * can restore its state when reopened after a battle or a player check.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// 夺宝主界面
public class View_TreasureHunt : BaseView, OWTableViewDelegate
{
	public OWTableView skillTable;	// 战场技能列表

	public Transform mixEffectTrans;	// 合并特效的位置

	public UISprite spriteSkillIcon;	// 该技能的图标
	public UILabel labelSkillName;	// 技能的名字
	public UILabel labelPower;	// 技能的威力
	public UILabel labelScope;	// 技能的范围
	public UISprite spriteScope;	// 技能范围的图标
	public UILabel labelDescription;	// 技能的描述
	public UISprite mixSprite;	// 合并的按钮
	public UILabel labelMixMax;	// 已经合成的数量

	public UILabel labelEnergy;	// 当前行动力

	public UIButtonMessage mixButton;	// 合并按钮

	public GameObject pieceCellsFor3;	// 碎片合成 3 个的容器
	public GameObject pieceCellsFor4;	// 碎片合成 4 个的容器
	public GameObject pieceCellsFor5;	// 碎片合成 5 个的容器

	public Transform[] pieceCellPosFor3;	// 碎片合成 3 个的每个卡片的位置
	public Transform[] pieceCellPosFor4;	// 碎片合成 4 个的每个卡片的位置
	public Transform[] pieceCellPosFor5;	// 碎片合成 5 个的每个卡片的位置

	/// <summary>
	/// Refers to the same list as GameData.playerPieceData.playerPieces, reassigned on each
	/// refresh.
	/// </summary>
	List<PlayerPiece> pieceSkills;	// 碎片技能列表
	int skillID;	// 当前显示技能的技能 ID
	Transform[] pieceCellPos;	// 当前合成需要的碎片位置
	List<View_MixCell> pieceCells;	// 当前合成需要的碎片
	/// <summary>
	/// -1 means no row is chosen yet; chooseSkill uses this value to dim the previous row.
	/// </summary>
	int currentChoosedIndex = -1;	// 当前选中的索引

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.playerData, refreshEnergy);
		GameData.singleTon().registerEvent(CommandName.skillFindPieceData, showRobView);
		GameData.singleTon().registerEvent(CommandName.skillMixData, mixFinish);
		GameData.singleTon().registerEvent(CommandName.playerPieceData, refreshList);
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerData, refreshEnergy);
		GameData.singleTon().unregisterEvent(CommandName.skillFindPieceData, showRobView);
		GameData.singleTon().unregisterEvent(CommandName.skillMixData, mixFinish);
		GameData.singleTon().unregisterEvent(CommandName.playerPieceData, refreshList);
	}

	public override void initView()
	{
		base.initView();

		initView_TreasureHunt();
	}

	/* 当关闭他的时候需要将一些全局变量改变  */
	public override void closeView()
	{
		// These flags are cleared so other screens no longer see a hunt or a rob as active.
		GameData.singleTon().isTreasureHunt = false;
		GameData.singleTon().isTreasureRob = false;

		base.closeView();
	}
	
	/* 初始化夺宝界面  */
	public void initView_TreasureHunt()
	{
		// 将主界面提前
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -500.0f);
		GameData.singleTon().isTreasureHunt = true;

		spriteSkillIcon.gameObject.SetActive(false);

		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerPieceData);

		// 需要显示夺宝界面
		if (GameData.singleTon().isCheckPlayer)
		{
			showRobView();
		}

		// 抢夺 NPC 或玩家之后，失败的话显示提示
		if (GameData.singleTon().battleNPCData != null && GameData.singleTon().isRobbingNPC)
		{
			GameData.singleTon().isRobbingNPC = false;
			
			if (!GameData.singleTon().battleNPCData.succeed)
			{
				PopViewManager.showError(true, GameData.singleTon().battleNPCData.tip, false, false);
			}
		}
		if (GameData.singleTon().battlePlayerData != null && GameData.singleTon().isRobbingPlayer)
		{
			GameData.singleTon().isRobbingPlayer = false;
			
			if (!GameData.singleTon().battlePlayerData.succeed)
			{
				PopViewManager.showError(true, GameData.singleTon().battlePlayerData.tip, false, false);
			}
		}

		refreshEnergy();
	}

	/* 刷新当前行动力  */
	void refreshEnergy()
	{
		labelEnergy.text = GameData.singleTon().playerData.currentEnergy + "/" + GameData.singleTon().playerData.maxEnergy;
	}

	/* 刷新列表  */
	void refreshList()
	{
		PopViewManager.showWaiting(false);
		spriteSkillIcon.gameObject.SetActive(true);

		pieceSkills = GameData.singleTon().playerPieceData.playerPieces;

		int index = GameData.singleTon().currentHuntIndex;
		// Example with 10 rows: saved index 7 becomes 8 and scrolls to 0.8, and saved index 2
		// becomes 1 and scrolls to 0.1. With no saved row, -1 becomes -2 and clamps to 0.
		if (index >= pieceSkills.Count / 2)
		{
			index ++;
		}
		else
		{
			index --;
		}
		float resultIndex = Mathf.Clamp((float)index / (float)pieceSkills.Count, 0.0f, 1.0f);
		skillTable.setScroll(resultIndex, true);

		// With no pieces the table is neither bound nor reloaded, and no skill is chosen.
		if (pieceSkills.Count > 0)
		{
			// 将代理指向自己
			skillTable.setDelegate(this);

			// 这句话一定要放在 setDelegate 后面
			skillTable.reloadData();

			// 找回上次夺宝记录
			if (GameData.singleTon().currentHuntIndex > -1 && GameData.singleTon().currentHuntIndex < pieceSkills.Count)
			{
				chooseSkill(GameData.singleTon().currentHuntIndex);
			}
			// 默认第一个
			else
			{
				chooseSkill(0);
			}
		}
	}

	/* 将碎片技能的详细信息填充  */
	void fillPieceSkillInformation()
	{
		SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, skillID);
		// The power shown is the grade 1 value.
		SkillGradeValue skillGradeValue = SkillPrototype.getSkillGradeValueByGrade(skillData, 1);
		PlayerPiece thePlayerPiece = PlayerPieceData.getPlayerPieceByID(GameData.singleTon().playerPieceData, skillID);

		spriteSkillIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		spriteSkillIcon.spriteName = skillData.iconName;
		labelSkillName.text = skillData.skillName;
		labelPower.text = skillGradeValue.initialForce.ToString();
		labelScope.text = NounMapper.getSkillScopeName(skillData.logicType);
		spriteScope.spriteName = NounMapper.getSkillScopeName(skillData.logicType);
		labelDescription.text = skillData.skillDescription;

		labelSkillName.color = NounMapper.getColorByQuality(skillData.quality);
		labelSkillName.effectColor = UsefulMath.getColorByFactor(labelSkillName.color, 0.8f);

		int mixMax = PlayerPieceData.getSkillMixMaxCount(skillID);
		labelMixMax.text = mixMax.ToString();
		// With nothing mixable, the icon is drawn at 30% alpha.
		if (mixMax <= 0)
		{
			spriteSkillIcon.color = new Color(1,1,1,0.3f);
		}
		else
		{
			spriteSkillIcon.color = Color.white;
		}

		// 检查碎片是否足够合成
		bool areBeautyPiecesEnough = PlayerPieceData.areSkillPiecesEnough(skillID);
		// The mix button's message component is enabled only when the pieces suffice, with
		// matching on and off sprites.
		mixSprite.GetComponent<UIButtonMessage>().enabled = (areBeautyPiecesEnough);
		mixSprite.spriteName = areBeautyPiecesEnough ? "button_pinhe_on" : "button_pinhe_off";

		List<int> skillPieceIDs = PiecePrototype.getSkillPieceIDsByID(GameData.singleTon().piecePrototype, skillID);
		// This must run before the loop: it sets pieceCellPos for this piece count and destroys
		// the previous skill's cells.
		chooseCellContainer(skillPieceIDs.Count);

		pieceCells = new List<View_MixCell>(skillPieceIDs.Count);
		foreach (int pieceID in skillPieceIDs)
		{
			PieceData pieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, pieceID);
			// pieceData.order starts at 1, so order 1 goes into slot 0 of the active container's
			// positions.
			View_MixCell mixCell = NGUITools.AddChild(pieceCellPos[pieceData.order - 1].gameObject, Resources.Load("View_UI/View_Battles/View_TreasureHunt/View_MixCell") as GameObject).GetComponent<View_MixCell>();
			mixCell.configView_MixCell(pieceID);
			mixCell.clickEvent += findPiece;

			pieceCells.Add(mixCell);
		}
	}

	/* 打开技能详细界面，在这个界面为了不被放在特效下方*/
	void checkSkillDetail()
	{
		// The detail view is placed 100 units lower in z than this view, the same direction used
		// to bring views forward, so it sits in front of the mix effect.
		BaseView skillDetailView = PopViewManager.openView_SkillDetail(skillID, 1, string.Empty, string.Empty, false, false);

		// 这里必须强制将地址压在 base 的前面
		skillDetailView.transform.localPosition = new Vector3(0.0f, 0.0f, base.transform.localPosition.z - 100.0f);
	}

	/* 选择当前合成需要的碎片  */
	void chooseCellContainer(int cellNumber)
	{
		// Counts other than 3, 4 or 5 leave the containers and pieceCellPos as they were.
		if (cellNumber == 3)
		{
			pieceCellsFor3.SetActive(true);
			pieceCellsFor4.SetActive(false);
			pieceCellsFor5.SetActive(false);
			pieceCellPos = pieceCellPosFor3;
		}
		else if (cellNumber == 4)
		{
			pieceCellsFor3.SetActive(false);
			pieceCellsFor4.SetActive(true);
			pieceCellsFor5.SetActive(false);
			pieceCellPos = pieceCellPosFor4;
		}
		else if (cellNumber == 5)
		{
			pieceCellsFor3.SetActive(false);
			pieceCellsFor4.SetActive(false);
			pieceCellsFor5.SetActive(true);
			pieceCellPos = pieceCellPosFor5;
		}

		if (pieceCells != null)
		{
			foreach (View_MixCell mixCell in pieceCells)
			{
				Object.Destroy(mixCell.gameObject);
			}
			pieceCells.Clear();
		}
	}

	/* 选择某个技能  */
	void chooseSkill(int pIndex)
	{
		View_PieceCell preChoosedCell = null;

		// The previous index may lie beyond a list that has shrunk since then; in that case it is
		// not dimmed.
		if (currentChoosedIndex != -1 && currentChoosedIndex < pieceSkills.Count)
		{
			// 把之前选中格子变暗
			preChoosedCell = (View_PieceCell)skillTable.getCells()[currentChoosedIndex];
			preChoosedCell.setChoosed(false);
		}

		// 选择当前格子
		currentChoosedIndex = pIndex;
		// skillTable.getCells() is indexed with the same index as pieceSkills.
		View_PieceCell choosedCell = (View_PieceCell)skillTable.getCells()[currentChoosedIndex];
		choosedCell.setChoosed(true);

		skillID = pieceSkills[pIndex].skillID;

		fillPieceSkillInformation();

		// 记录夺宝界面选中的技能
		GameData.singleTon().currentHuntIndex = currentChoosedIndex;
	}

	/* 开始寻宝  */
	void findPiece()
	{
		// Marks a rob as in progress; mix and both closeView methods clear it.
		GameData.singleTon().isTreasureRob = true;

		PopViewManager.showWaiting(true);
		SkillDataRequester.requestSkillFindPieceData(skillID);
	}

	/* 开始抢夺界面  */
	void showRobView()
	{
		PopViewManager.showWaiting(false);

		// The rob view is added under the shared UI root rather than under this view.
		View_TreasureRob treasureRob = NGUITools.AddChild(	PopViewManager.uiRoot, Resources.Load("View_UI/View_Battles/View_TreasureHunt/View_TreasureRob") as GameObject)
				.GetComponent<View_TreasureRob>();
		treasureRob.initView_TreasureRob();
	}

	/* 合并  */
	void mix()
	{
		if (pieceCells == null)
		{
			return;
		}

		// The button stays disabled until mixFinish, so a second mix cannot start while the effect
		// and request are pending.
		mixButton.enabled = false;
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_SkillMix);

		GameData.singleTon().isTreasureRob = false;

		string effectPath = string.Empty;
		// The effect prefab is chosen by piece count.
		if (pieceCells.Count == 3)
		{
			effectPath = "Effects/prefab/ui_eff/ui_Use_eff/ui_3point_hebing_eff";
		}
		else if (pieceCells.Count == 4)
		{
			effectPath = "Effects/prefab/ui_eff/ui_Use_eff/ui_4point_hebing_eff";
		}
		else if (pieceCells.Count == 5)
		{
			effectPath = "Effects/prefab/ui_eff/ui_Use_eff/ui_5point_hebing_eff";
		}

		GameObject effectObj = Instantiate(Resources.Load(effectPath)) as GameObject;
		effectObj.transform.parent = mixEffectTrans;
		effectObj.transform.localPosition = Vector3.zero;
		effectObj.transform.localRotation = Quaternion.identity;
		effectObj.transform.localScale = Vector3.one * 2.5f;

		StartCoroutine(delayMix());
	}

	IEnumerator delayMix()
	{
		// 0.5 s into the effect the icon blinks, and 0.3 s after that the mix request goes out.
		yield return new WaitForSeconds(0.5f);

		spriteSkillIcon.GetComponent<UIBlink>().blink();

		yield return new WaitForSeconds(0.3f);

		PopViewManager.showWaiting(true);
		SkillDataRequester.requestSkillMixData(skillID);
	}

	/* 合并结束  */
	void mixFinish()
	{
		PopViewManager.showWaiting(false);
		mixButton.enabled = true;

		// Requesting piece data again leads back to refreshList, which is registered for that
		// command, to redraw the counts and the mix button.
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerPieceData);
	}




	// --------------- delegates ---------------
	/* 返回当前这个 tableView 有多少个 cell  */
	public int numberOfCellInTableView(UITable table)
	{
		return pieceSkills.Count;
	}
	
	/* 返回当前这个 index 的 cell  */
	public OWTableViewCell configCellAtIndex(UITable table, int index)
	{
		View_PieceCell pieceCell = NGUITools.AddChild(table.gameObject, Resources.Load("View_UI/View_Battles/View_TreasureHunt/View_PieceCell") as GameObject)
			.GetComponent<View_PieceCell>();
		pieceCell.configView_PieceCell(pieceSkills[index].skillID);
		// A row click calls chooseSkill with that row's index.
		pieceCell.clickEvent += chooseSkill;

		return pieceCell;
	}
}
