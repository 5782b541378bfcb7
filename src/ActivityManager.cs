/*
 * Shows one activity panel of the activity scene at a time and lights the notification sign of
 * each activity that has something to do. Awake registers this manager in GameData and hands root
 * to PopViewManager as the UI root. Start then opens the activity stored in GameData.activityIndex
 * and refreshes the signs. chooseActivity writes the chosen index back to GameData, which is where
 * Start reads it from.
 */
using UnityEngine;

/// <summary>
/// 活动场景(ActivityScene)的管理: 按 GameData.activityIndex 显示对应的活动,
/// 并显示各活动的提示标记. 活动数据回来时由各 handler 调用 showNotificationSigns.
/// </summary>
public class ActivityManager : MonoBehaviour
{
	public GameObject root;
	// 各活动(目的地, 镇魂令, 摇钱树, 索要, 拜访, 宣战, 庖厨, 联姻), 下标即 activityIndex
	public GameObject[] activities;
	// 各活动的提示标记, 与 activities 一一对应
	public GameObject[] notificationSigns;

	void Awake()
	{
		PopViewManager.uiRoot = root;
		GameData.singleTon().currentActivityMgr = this;
	}

	void OnDestroy()
	{
		// The reference is cleared only while it still points at this instance, so a manager
		// registered later in its own Awake is not unset when this one is destroyed.
		if (GameData.singleTon() != null && GameData.singleTon().currentActivityMgr == this)
		{
			GameData.singleTon().currentActivityMgr = null;
		}
	}

	void Start()
	{
		chooseActivity(GameData.singleTon().activityIndex);
		showNotificationSigns();
	}

	// 切换活动: 先关旧的, 再开新的, 旧列表不再收任务事件
	public void chooseActivity(int pIndex)
	{
		// The demand panel is recognised by its DemandScene component. While its function limit is
		// not released, an error is shown and both the open activity and the stored index stay
		// unchanged.
		if (activities[pIndex].GetComponent<DemandScene>() != null && !GameLimit.isLimitReleased(FunctionLimit.demand))
		{
			PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.demand), false, false);
			return;
		}
		GameData.singleTon().activityIndex = pIndex;
		for (int i = 0; i < activities.Length; i++)
		{
			if (i != pIndex)
			{
				activities[i].SetActive(false);
			}
		}
		activities[pIndex].SetActive(true);
	}

	/// <summary>
	/// Takes the index as text, so "3" opens activities[3]; int.Parse throws on text that is not a
	/// whole number.
	/// </summary>
	void chooseActivityByStr(string pIndexStr)
	{
		chooseActivity(int.Parse(pIndexStr));
	}

	public void showNotificationSigns()
	{
		// The loop stops at the shorter of the two arrays, so an activity without a matching sign
		// is skipped.
		for (int i = 0; i < activities.Length && i < notificationSigns.Length; i++)
		{
			notificationSigns[i].SetActive(hasNotification(activities[i]));
		}
	}

	// 活动是否有可做的事: 与主界面任务标记的条件相同
	bool hasNotification(GameObject pActivity)
	{
		// The activity kind is told by the scene component its panel carries. The first match in
		// this order decides, and a panel with none of these components gets no sign.
		GameData tData = GameData.singleTon();
		if (pActivity.GetComponent<View_DestinationList>() != null)
		{
			return tData.playerTaskData != null && PlayerTaskData.hasNew(TaskShowType.dataTask);
		}
		if (pActivity.GetComponent<View_MeritList>() != null)
		{
			return tData.playerTaskData != null && PlayerTaskData.hasNew(TaskShowType.stageTask);
		}
		if (pActivity.GetComponent<VisitEmperorScene>() != null)
		{
			return tData.hasVisitTime;
		}
		if (pActivity.GetComponent<DeclareWarScene>() != null)
		{
			return tData.hasWarToDeclare;
		}
		if (pActivity.GetComponent<CookScene>() != null)
		{
			return tData.hasMoreWine;
		}
		if (pActivity.GetComponent<GoldTreeScene>() != null)
		{
			return tData.hasShakeTime;
		}
		if (pActivity.GetComponent<ShootRewardScene>() != null)
		{
			return tData.hasShootTime;
		}
		return false;
	}

	// 返回主城
	void exit()
	{
		GameData.singleTon().currentSceneMgr.loadScene("land_0");
	}
}
