/*
 * Runs the chat window. It requests the chat list when opened and every 10 seconds after that, and
 * rebuilds its table from GameData.chatItems when the chatListData event arrives. Two
 * System.Timers timers only raise flags from their worker threads. Update reads those flags on the
 * Unity main thread and does the request or the cooldown tick there. Sending a message starts a
 * 10-second cooldown, during which further sends are refused.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

public class View_ChatList : BaseView, OWTableViewDelegate
{
	public TabView tabView;	// 切页
	public OWTableView chatTable;	// 聊天内容列表
	public UIInput inputContent;	// 输入聊天内容
	public UISlider cdBar;	// 聊天的冷却时间条
	public UILabel cdLabel;	// 聊天的冷却时间

	List<ChatItem> chatItems;	// 各个频道的聊天内容
	
	ChatChannel currentChannel = ChatChannel.world;	// 当前聊天频道

	Timer refreshTimer;	// 刷新数据的倒计时器
	bool isTimeToRefresh;	// 可以开始请求新聊天数据的标志
	bool isTimeToCountCD;	// 聊天冷却计时又过了一秒的标志

	/// <summary>
	/// Cooldown length in seconds. waitForChatCD copies it into cdCounter, and updateCD lowers
	/// cdCounter once per one-second tick.
	/// </summary>
	int totalCdTime = 10;	// 聊天的 CD 时间
	bool ableToChat = true;	// 当前是否可以聊天
	int cdCounter;	// 聊天的 CD 计数
	Timer cdTimer;	// 聊天的等待时间的计时器

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.chatListData, refreshList);
	}

	/// <summary>
	/// Both timers keep firing on their own threads until stopped, so they are stopped and closed
	/// here along with unregistering the event.
	/// </summary>
	void OnDestroy()
	{
		if (refreshTimer != null)
		{
			refreshTimer.Stop();
			refreshTimer.Close();
		}

		if (cdTimer != null)
		{
			cdTimer.Stop();
			cdTimer.Close();
		}
		
		// 放在这里是为了防止忘记 unregister
		GameData.singleTon().unregisterEvent(CommandName.chatListData, refreshList);
	}

	void Update()
	{
		// 刷新数据
		if (isTimeToRefresh)
		{
			// Ticks that arrive between two frames only set this flag again, so they collapse into
			// a single request.
			isTimeToRefresh = false;

			ChatDataRequester.requestChatListData();
		}

		// 更新聊天的冷却时间
		if (isTimeToCountCD)
		{
			// Several one-second ticks that arrive before the next frame count as one decrement,
			// because the flag only records that some tick happened.
			isTimeToCountCD = false;

			if (!ableToChat)
			{
				updateCD();
			}
		}
	}

	public override void initView()
	{
		base.initView();

		// 压暗主界面，并且放在最上面
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -2500.0f);
		
		GameData.singleTon().hasNewChat = false;
		// 首页重新刷新聊天提示
		if (GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns();
		}

		tabView.chooseEvent += chooseTab;
		tabView.setChoosedTab(0, false);

		// Auto-resetting 10,000 ms timer; its Elapsed handler only sets isTimeToRefresh.
		refreshTimer = new Timer(10000.0);
		refreshTimer.Elapsed += new ElapsedEventHandler(timeToRefresh);
		refreshTimer.AutoReset = true;
		refreshTimer.Start();

		PopViewManager.showWaiting(true);
		ChatDataRequester.requestChatListData();
	}

	/* 倒计时到了，可以开始请求聊天数据了  */
	void timeToRefresh(object sender, ElapsedEventArgs e)
	{
		isTimeToRefresh = true;
	}

	/* 刷新列表  */
	void refreshList()
	{
		PopViewManager.showWaiting(false);

		chatItems = GameData.singleTon().chatItems;

		// 将代理指向自己
		chatTable.setDelegate(this);

		// 这句话一定要放在 setDelegate 后面
		chatTable.reloadData();

		// With fewer than 6 items the table is scrolled to position 0.0, otherwise to 1.0.
		if (chatItems.Count < 6)
		{
			chatTable.setScroll(0.0f, true);
		}
		else
		{
			chatTable.setScroll(1.0f, true);
		}
	}

	/* 选择某个聊天频道  */
	void chooseTab(int pIndex)
	{
		// Only tab 0 is mapped; any other index leaves currentChannel unchanged.
		if (pIndex == 0)
		{
			currentChannel = ChatChannel.world;
		}
	}

	/* 发送内容  */
	void sendContent()
	{
		// 如果位于冷却时间内
		if (!ableToChat)
		{
			PopViewManager.showError(true, Localization.instance.Get("Chat_WaitForCD"), true, false);
			return;
		}

		// Messages must be 1 to 140 characters long. Each failed check shows a localized error and
		// sends nothing.
		if (inputContent.text.Length == 0)
		{
			PopViewManager.showError(true, Localization.instance.Get("Chat_CantBeNull"), false, false);

			return;
		}

		if (inputContent.text.Length > 140)
		{
			PopViewManager.showError(true, Localization.instance.Get("Chat_WordLimit"), false, false);

			return;
		}

		ChatDataRequester.requestChatSendData(currentChannel, inputContent.text, -1L);
		inputContent.text = string.Empty;

		// 刷新聊天记录的时间改为 10 秒
		refreshTimer.Interval = 10000.0;

		waitForChatCD();
	}

	/* 等待聊天的冷却  */
	void waitForChatCD()
	{
		ableToChat = false;
		cdCounter = totalCdTime;

		cdBar.GetComponent<SliderController>().slideTo(0.0f, 10.0f, 1.0f);

		cdLabel.color = Color.red;
		cdLabel.text = string.Format("00:{0:00}", cdCounter);

		// A new one-second timer is made for each cooldown; updateCD stops and closes it when the
		// count reaches zero.
		cdTimer = new Timer(1000.0);
		cdTimer.Elapsed += new ElapsedEventHandler(countCD);
		cdTimer.AutoReset = true;
		cdTimer.Start();
	}

	/* 计算聊天的冷却时间  */
	void countCD(object sender, ElapsedEventArgs e)
	{
		isTimeToCountCD = true;
	}

	/* 在主线程中更新聊天的冷却时间  */
	void updateCD()
	{
		// Example with totalCdTime 10: the label starts at 00:10, and each tick shows 00:09, 00:08
		// and so on. At 00:00 ableToChat turns true and the label turns green.
		cdCounter--;
		cdLabel.text = string.Format("00:{0:00}", cdCounter);

		if (cdCounter <= 0)
		{
			ableToChat = true;
			cdLabel.color = Color.green;

			cdTimer.Stop();
			cdTimer.Close();
		}
		else
		{
			cdLabel.color = Color.red;
		}
	}


	
	// ------------ delegates ---------------
	/* 返回当前这个 tableView 有多少个 cell  */
	public int numberOfCellInTableView(UITable table)
	{
		return chatItems.Count;
	}
	
	/* 返回当前这个 index 的 cell  */
	public OWTableViewCell configCellAtIndex(UITable table, int index)
	{
		// Each call instantiates a fresh cell prefab under the table and fills it from
		// chatItems[index].
		View_ChatCell chatCell = NGUITools.AddChild(table.gameObject, Resources.Load("View_UI/View_Chat/View_ChatCell") as GameObject)
			.GetComponent<View_ChatCell>();
		chatCell.configView_ChatCell(chatItems[index].channel, chatItems[index].senderName, chatItems[index].content, chatItems[index].vipLevel, chatItems[index].sendTime);
		
		return chatCell;
	}
}
