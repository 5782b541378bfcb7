/*
 * Shows one daily-task row. configView_DailyTaskCell fills the icon, name, description, progress
 * and reward text from the task prototype and the player's task, and picks which of the go, take
 * and taken controls are visible. The go and take buttons raise goEvent or takeEvent with the
 * cell's mIndex. The receiving list uses that value as an index into its tasks.
 */
using UnityEngine;

public class View_DailyTaskCell : OWTableViewCell
{
	public UISprite spriteIcon;	// 图标
	public UILabel labelName;	// 名字
	public UILabel labelDestination;	// 任务目标
	public UILabel labelProcess;	// 进度
	public UILabel labelReward;	// 奖励
	public UISprite spriteBackground;	// 背景色
	public GameObject goButton;	// 前往按钮
	public GameObject takeButton;	// 领取按钮
	public GameObject alreadyTake;	// 已领取按钮

	public event EventWithInt goEvent;	// 去完成当前任务的事件
	public event EventWithInt takeEvent;	// 领取当前任务的事件

	public void configView_DailyTaskCell(PlayerTask pPlayerTask)
	{
		TaskData taskData = TaskPrototype.getTaskByID(pPlayerTask.taskID);

		spriteIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.destination);
		spriteIcon.spriteName = taskData.taskIcon;
		labelName.text = taskData.taskName;
		labelDestination.text = taskData.taskDescription;

		// Example: required 5 and current 3 give 2, shown through a format string chosen by task
		// type. A result of 0 or less shows the "reached" text instead.
		int restCount = pPlayerTask.requiredCount - pPlayerTask.currentCount;
		if (restCount <= 0)
		{
			labelProcess.text = Localization.instance.Get("Activity_Reached");
		}
		else
		{
			labelProcess.text = string.Format(Localization.instance.Get(NounMapper.getLeftStringFormatByTaskType(taskData.taskType)), restCount);
		}
		labelReward.text = ObtainItemMessage.convertItemsToMessage(pPlayerTask.rewards, "\n");

		Debugger.print("name : " + taskData.taskName + "  ID : " + taskData.taskID + " state ::" + pPlayerTask.taskState);
		// Go shows while the task is not passed, take only when it is passed and not yet taken,
		// and the taken mark whenever it is taken. Passed tasks also get the red background
		// variant.
		goButton.SetActive(!PlayerTaskData.isTaskPassed(pPlayerTask.taskID));
		takeButton.SetActive(PlayerTaskData.isTaskPassed(pPlayerTask.taskID) && !PlayerTaskData.isTaskTaken(pPlayerTask.taskID));
		alreadyTake.SetActive(PlayerTaskData.isTaskTaken(pPlayerTask.taskID));
		spriteBackground.spriteName = PlayerTaskData.isTaskPassed(pPlayerTask.taskID) ? "backgruond_diaoluobeiban_red" : "backgruond_diaoluobeiban";
	}

	void go()
	{
		if (goEvent != null)
		{
			goEvent(mIndex);
		}
	}

	void take()
	{
		if (takeEvent != null)
		{
			takeEvent(mIndex);
		}
	}
}
