/*
 * Paged list of stage tasks with claim and preview actions. Awake sets the page table's delegate
 * once. Each enable registers for task data and calls initView, which requests it, and refreshList
 * rebuilds the ordered task list and reloads the table. Cells call check to open a detail view of
 * the task's first reward, and choose to request claiming it. Swipe turning pauses while a detail
 * view is open and resumes when it closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_MeritList : BaseView, PageTableViewDelegate
{
	#region 成员

	public PageTableView meritTable;
	public UILabel labelPage;
	
	List<TaskData> tasks;
	
	bool turningEnable = true;

	#endregion

	#region 初始化

	void Awake(){
		meritTable.setDelegate(this, 4, 1);
	}

	void OnEnable(){
		FingerGestures.OnSwipe += swipeToTurnPage;
		GameData.singleTon().registerEvent(CommandName.playerTaskData, refreshList);
		// Calling initView here makes every re-enable request fresh task data.
		initView();
	}

	void OnDisable(){
		FingerGestures.OnSwipe -= swipeToTurnPage;
		GameData.singleTon().unregisterEvent(CommandName.playerTaskData, refreshList);
	}

	public override void initView (){
		base.initView ();
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerTaskData);
	}

	void refreshList(){
		PopViewManager.showWaiting(false);

		tasks = new List<TaskData>();
		// Claimable tasks (passed and not yet taken) are moved to the front with Insert(0), which
		// reverses their order. For A, B, C with B and C claimable, the list becomes C, B, A.
		foreach(TaskData taskData in TaskPrototype.getStageTask()){
			if(PlayerTaskData.isTaskPassed(taskData.taskID) && !PlayerTaskData.isTaskTaken(taskData.taskID)){
				tasks.Insert(0, taskData);
			}else{
				tasks.Add(taskData);
			}
		}

		meritTable.reloadData();
	}

	#endregion

	#region 事件处理

	void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		if(!turningEnable){
			return;
		}

		// Swipes that start in the top or bottom 15% of the screen do not turn pages.
		if(startPos.y > Screen.height * 0.85f || 
			startPos.y < Screen.height * 0.15f){
			return;
		}

		if(direction == FingerGestures.SwipeDirection.Left){
			meritTable.nextPage();
		}else if(direction == FingerGestures.SwipeDirection.Right){
			meritTable.lastPage();
		}	
	}

	void enableTurn(){
		turningEnable = true;
	}

	void disableTurn(){
		turningEnable = false;
	}

	void check(int pIndex){
		ObtainItem item = tasks[pIndex].rewards.obtainItems[0];
		ItemData itemData = ItemPrototype.getItemDataByID(item.itemID);
		BaseView view = null;
		switch((ItemType)itemData.type){
		case ItemType.hero:
		case ItemType.heroSoul:
			// Hero rewards show a level 1 detail built from the prototype's four initial stats.
			HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, itemData.prototypeID);
			HeroAttribute heroAttribute = new HeroAttribute();
			heroAttribute.ap = heroData.initialAP;
			heroAttribute.dp = heroData.initialDP;
			heroAttribute.hp = heroData.initialHP;
			heroAttribute.mp = heroData.initialMP;	
			view = PopViewManager.openView_HeroDetail(heroData.heroID, 1, heroAttribute, string.Empty, string.Empty, false);
			break;
		case ItemType.equipment:
			EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, itemData.prototypeID);
			// costMoney/2 is integer division; for example, 301 gives 150.
			view = PopViewManager.openView_EquipmentDetail(equipmentData.equipmentID, 1, 0, equipmentData.costMoney/2, string.Empty, string.Empty, false, false);
			break;
		case ItemType.skill:
			SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, itemData.prototypeID);
			view = PopViewManager.openView_SkillDetail(skillData.skillID, 1, string.Empty, string.Empty, false, false);
			break;
		case ItemType.piece:
			// Piece rewards open the detail of the skill named by the piece's skillID.
			PieceData pieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, itemData.prototypeID);
			SkillData pieceSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pieceData.skillID);
			view = PopViewManager.openView_SkillDetail(pieceSkillData.skillID, 1, string.Empty, string.Empty, false, false);
			break;
		case ItemType.consumeItem:
		case ItemType.privilege:
			view = PopViewManager.openView_ItemDetail(itemData.itemName, itemData.itemIcon, itemData.itemDescription, 0);
			break;
		// Other item types open nothing, so swipe turning stays enabled.
		default:
			break;
		}
		if(view != null){
			disableTurn();
			// The detail view is placed at this list's z minus 200.
			view.transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z - 200f);
			// Re-enables swiping when the detail view closes, pairing with disableTurn above.
			view.closeEvent += enableTurn;
		}
	}

	void choose(int pIndex){
		PopViewManager.showWaiting(true);
		TaskDataRequester.requestTaskTakeRewardData(tasks[pIndex].taskID);
	}

	#endregion

	#region PageTableViewDelegate

	public int numberOfCellInTableView (PageTableView pPageTable){
		return tasks.Count;
	}

	public PageTableViewCell configCellAtIndex (PageTableView pPageTable, int pIndex){
		View_MeritCell meritCell = ((GameObject)Instantiate(Resources.Load("View_UI/View_Activities/View_Merit/View_MeritCell"))).GetComponent<View_MeritCell>();
		meritCell.configView_MeritCell(tasks[pIndex]);
		meritCell.checkEvent += check;
		meritCell.chooseEvent += choose;
		return meritCell;
	}

	public void finishLoad(PageTableView pPageTable, int pNullCount){
		// With zero pages the label shows 0/0 instead of the current index.
		if(meritTable.totalPage > 0){
			labelPage.text = meritTable.currentPageIndex + "/" + meritTable.totalPage;
		}else{
			labelPage.text = "0/0";
		}
	}

	#endregion
}
