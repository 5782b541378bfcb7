/*
 * Runs the daily task list. initView requests playerTaskData, and refreshList runs on that event.
 * It keeps only tasks whose prototype marks them as daily tasks, orders them, rebuilds the table
 * and mirrors the list into GameData.gametasks. Row buttons either load the land_0 scene for the
 * chosen task or request its reward; takeFinish only hides the waiting indicator. Events are
 * registered in OnEnable and removed in OnDisable in matching pairs.
 */
using System.Collections.Generic;
using UnityEngine;

// 每日任务列表
public class View_DailyTaskList : BaseView, OWTableViewDelegate
{
	public OWTableView taskTable;	// 任务列表

	List<PlayerTask> tasks;	// 当天活动

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.playerTaskData, refreshList);
		GameData.singleTon().registerEvent(CommandName.taskTakeRewardData, takeFinish);
	}

	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerTaskData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.taskTakeRewardData, takeFinish);
	}

	public override void initView()
	{
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -500.0f);

		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerTaskData);
	}

	/* 刷新列表  */
	void refreshList()
	{
		PopViewManager.showWaiting(false);

		tasks = new List<PlayerTask>();

		List<PlayerTask> takenTasks = new List<PlayerTask>();
		List<PlayerTask> passTasks = new List<PlayerTask>();

		foreach (PlayerTask playerTask in GameData.singleTon().playerTaskData.tasks)
		{
			TaskData taskData = TaskPrototype.getTaskByID(playerTask.taskID);
			if (taskData.showType == TaskShowType.dailyTask)
			{
				if (playerTask.taskState == TaskState.taken)
				{
					takenTasks.Add(playerTask);
					continue;
				}
				else if (playerTask.taskState == TaskState.accomplished)
				{
					passTasks.Add(playerTask);
				}
				else if (playerTask.taskState == TaskState.inProcess)
				{
					tasks.Add(playerTask);
				}
			}
		}

		// The resulting order is accomplished, then in-process, then taken; tasks in any other
		// state are dropped. Example: [inProcess A, taken B, accomplished C] becomes [C, A, B].
		tasks.InsertRange(0, passTasks);
		tasks.AddRange(takenTasks);

		// 将代理指向自己
		taskTable.setDelegate(this);
		taskTable.stopRolling();

		// 这句话一定要放在 setDelegate 后面
		taskTable.reloadData();

		// gametasks is cleared and refilled in the same order, so a position in tasks is the same
		// position in gametasks.
		GameData.singleTon().gametasks.Clear();

		foreach (var each in tasks) {
			GameData.singleTon().gametasks.Add (each);
		}
	}

	void go(int pIndex)
	{
        // pIndex is a position in the ordered tasks list, and so also in gametasks, when it is
        // stored in _index.
        GameData.singleTon().LoadLevel = true;
        GameData.singleTon()._index = pIndex;
		GameData.singleTon().isInActivity = false;
		GameData.singleTon().currentSceneMgr.loadScene("land_0");
	}

	void take(int pIndex)
	{
		PopViewManager.showWaiting(true);
		// The reward request is sent by task ID, looked up from the row index in the current
		// ordering.
		TaskDataRequester.requestTaskTakeRewardData(tasks[pIndex].taskID);
	}

	void takeFinish()
	{
		PopViewManager.showWaiting(false);
	}




	



	
	// --------------- delegates ---------------
	/* 返回当前这个 tableView 有多少个 cell  */
	public int numberOfCellInTableView(UITable table)
	{
		return tasks.Count;
	}
	
	/* 返回当前这个 index 的 cell  */
	public OWTableViewCell configCellAtIndex(UITable table, int index)
	{
		View_DailyTaskCell taskCell = NGUITools.AddChild(table.gameObject, Resources.Load("View_UI/View_DailyTask/View_DailyTaskCell") as GameObject)
			.GetComponent<View_DailyTaskCell>();
		taskCell.configView_DailyTaskCell(tasks[index]);
		taskCell.goEvent += go;
		taskCell.takeEvent += take;

		return taskCell;
	}
}
