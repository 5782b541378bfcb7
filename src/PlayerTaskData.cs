using System;
using System.Collections.Generic;



public class PlayerTaskData
{
	/// <summary>
	/// 所有任务的记录列表
	/// 用来保存的
	/// </summary>
	public List<PlayerTask> tasks;


	/// <summary>
	/// 竞技场战斗次数
	/// </summary>
	public int arenaCount;

	/// <summary>
	/// 寻宝次数
	/// </summary>
	public int treasureHuntCount;

	/// <summary>
	/// 闯关次数
	/// </summary>
	public int fightThroughCount;

	/// <summary>
	/// 招募次数
	/// </summary>
	public int recruitCount;

	/// <summary>
	///装备进阶次数
	/// </summary>
	public int equipmentEnhanceCount;

	/// <summary>
	/// 技能强化次数
	/// </summary>
	public int skillUpgradeCount;

	/// <summary>
	/// 英雄修炼次数
	/// </summary>
	public int heroTrainCount;

	/// <summary>
	/// 获得的绿色装备数量
	/// </summary>
	public int obtainGreenEquipmentCount;

	/// <summary>
	/// 获得的蓝色装备数量
	/// </summary>
	public int obtainBlueEquipmentCount;

	/// <summary>
	/// 获得的紫色装备数量
	/// </summary>
	public int obtainPurpleEquipmentCount;


	/// <summary>
	/// 获得的蓝色技能数量
	/// </summary>
	public int obtainBlueSkillCount;

	/// <summary>
	/// 获得的紫色技能的数量
	/// </summary>
	public int obtainPurpleSkillCount;

	/// <summary>
	/// 获得的蓝色英雄数量
	/// </summary>
	public int obtainBlueHeroCount;


	/// <summary>
	/// 获得的紫色英雄数量
	/// </summary>
	public int obtainPurpleHeroCount;

	/// <summary>
	/// 完成的任务
	/// 用来显示的
	/// </summary>
	public List<int> completeTaskIDs = new List<int> ();

    /// <summary>
    /// 领取的任务的ID集合
    /// </summary>
    public List<int> takenTaskIDs = new List<int>();

	public PlayerTaskData ()
	{
	}

	/// <summary>
	/// 判断一个任务是否通过
	/// </summary>
	/// <returns><c>true</c>, if task was past, <c>false</c> otherwise.</returns>
	/// <param name="pTaskID">P task I.</param>
	public static bool isTaskPassed(int pTaskID)
	{
		if (GameData.singleTon().playerTaskData == null) {
			return false;
		}
		return GameData.singleTon().playerTaskData.completeTaskIDs.Contains (pTaskID);
	}

    /// <summary>
    /// 判断一个任务是否已经领取
    /// </summary>
    /// <returns><c>true</c>, if task was taken, <c>false</c> otherwise.</returns>
    /// <param name="pTaskID">P task I.</param>
    public static bool isTaskTaken(int pTaskID)
    {
        return GameData.singleTon().playerTaskData.takenTaskIDs.Contains(pTaskID);
    }

	/// <summary>
	/// 获取当前类型中是否有新任务
	/// </summary>
	/// <returns><c>true</c>, if new was wased, <c>false</c> otherwise.</returns>
	/// <param name="pType">P type.</param>
	public static bool hasNew(TaskShowType pType)
	{
        if (PrototypeParser.isJingYing)
        {
            foreach (TaskData t in GameData.singleTon().taskPrototype.tasks_JingYing)
            {
                if (t.showType == pType && PlayerTaskData.isTaskPassed(t.taskID) && !PlayerTaskData.isTaskTaken(t.taskID)) {
                    return true;
                }
            }
        }
        else
        {
            foreach (TaskData t in GameData.singleTon().taskPrototype.tasks)
            {
                if (t.showType == pType && PlayerTaskData.isTaskPassed(t.taskID) && !PlayerTaskData.isTaskTaken(t.taskID))
                {
                    return true;
                }
            }
        }

		return false;
	}


	/// <summary>
	/// 从给定的列表中，获取当前正在执行的任务
	/// </summary>
	/// <returns>The executing task from list.</returns>
	/// <param name="pTasks">P tasks.</param>
	public static TaskData getExecutingTaskFromList(List<TaskData> pTasks)
	{
		for (int i = 0; i < pTasks.Count; i++) {
			if(PlayerTaskData.isTaskPassed(pTasks[i].taskID) && PlayerTaskData.isTaskTaken(pTasks[i].taskID))
			{
			} else {
				return pTasks [i];
			}
		}
		return pTasks [pTasks.Count - 1];
	}

    /// <summary>
    /// 获取指定ID任务的完成进度
    /// </summary>
    /// <returns>The process count by task I.</returns>
    /// <param name="pTaskID">P task I.</param>
    public static int getProcessCountByTaskID(int pTaskID)
    {
        foreach (PlayerTask t in GameData.singleTon().playerTaskData.tasks)
        {
            if (t.taskID == pTaskID)
            {
                return t.currentCount;
            }
        }
        return -1;
    }

	/// <summary>
	/// 根据任务类型当前的值
	/// 用于跟每个任务中存储的finishValue进行比对
	/// </summary>
	/// <returns>The value by task type.</returns>
	/// <param name="pType">P type.</param>
	public static int getValueByTaskType(TaskType pType)
	{
		PlayerTaskData tTaskData = GameData.singleTon ().playerTaskData;
		int value = 0;
		switch (pType) {
		case TaskType.playerLevel:
			value = GameData.singleTon ().playerData.playerLevel;
			break;
		case TaskType.arena:
			value = tTaskData.arenaCount;
			break;
		case TaskType.treasureHunt:
			value = tTaskData.treasureHuntCount;
			break;
		case TaskType.fightThrough:
			value = tTaskData.fightThroughCount;
			break;
		case TaskType.recruit:
			value = tTaskData.recruitCount;
			break;
		case TaskType.equipmentEnhance:
			value = tTaskData.equipmentEnhanceCount;
			break;
		case TaskType.skillUpgrade:
			value = tTaskData.skillUpgradeCount;
			break;
		case TaskType.heroTrain:
			value = tTaskData.heroTrainCount;
			break;
		case TaskType.obtainGreenEquipment:
			value = tTaskData.obtainGreenEquipmentCount;
			break;
		case TaskType.obtainBlueEquipment:
			value = tTaskData.obtainBlueEquipmentCount;
			break;
		case TaskType.obtainPurpleSkill:
			value = tTaskData.obtainPurpleSkillCount;
			break;
		case TaskType.obtainPurpleHero:
			value = tTaskData.obtainPurpleHeroCount;
			break;
		default:
			break;
		}
		return value;
	}
}
