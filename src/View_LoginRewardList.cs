/*
 * Works as a request-and-redraw loop on GameData events. initView raises the waiting indicator and
 * asks for check data, and the check event runs refreshList to hide it and redraw. Claiming goes
 * through the execute event, whose handler only repeats the check request.
 */
using UnityEngine;

/// <summary>
/// 累计登录奖励: 显示累计登录天数和各天的奖励(cumulationLoginPrototype),
/// 可领取时(canTake)点领取发送领取请求, 领取后重新检查(同时刷新主界面的提示标记).
/// </summary>
public class View_LoginRewardList : BaseView
{
	public UILabel labelCount;	// 累计登录天数
	public UILabel labelRewards;	// 各天的奖励
	public GameObject takeButton;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.ActivityCumulationLoginCheckData, refreshList);
		GameData.singleTon().registerEvent(CommandName.ActivityCumulationLoginExecuteData, takeFinish);
	}

	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.ActivityCumulationLoginCheckData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.ActivityCumulationLoginExecuteData, takeFinish);
	}

	public override void initView()
	{
		base.initView();
		transform.localPosition = new Vector3(0, 0, -500);
		PopViewManager.showWaiting(true);
		ActivityCumulationLoginCheckDataHandler.requestActivityCumulationLoginCheckData();
	}

	void refreshList()
	{
		PopViewManager.showWaiting(false);
		ActivityCumulationLoginCheckData tData = GameData.singleTon().activityCumulationLoginCheckData;
		labelCount.text = tData.count.ToString();
		takeButton.SetActive(tData.canTake);

		string tText = string.Empty;
		// A day is ticked when its count is at most the player's: with 3 login days, entries for 1
		// and 3 are ticked, 7 is not.
		foreach (CumulationLoginData tLogin in GameData.singleTon().cumulationLoginPrototype.cumulationLogins)
		{
			// 已经达到的天数打勾
			tText += (tLogin.count <= tData.count ? "√ " : "   ") + tLogin.title + "  " + tLogin.content + "\n";
		}
		labelRewards.text = tText;
	}

	/* 领取奖励 */
	void take()
	{
		PopViewManager.showWaiting(true);
		ActivityCumulationLoginExecuteDataHandler.requestActivityCumulationLoginExecuteData();
	}

	/// <summary>
	/// The indicator raised by take stays up until the refreshList answering this new check hides
	/// it.
	/// </summary>
	void takeFinish()
	{
		ActivityCumulationLoginCheckDataHandler.requestActivityCumulationLoginCheckData();
	}
}
