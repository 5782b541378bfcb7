/*
 * Keeps a local reference to the mail list plus a selected index, and redraws both from GameData
 * events: refreshList rebuilds the list label and reapplies the selection, and chooseMail fills
 * title and content. take and clear send requests behind the waiting indicator. After a claim the
 * changed mail is written back into playerMailData and found again by mailID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 邮件: 显示玩家的邮件(playerMailData), 选中一封显示内容, 有奖励的可以领取(mailGetItemData),
/// 清空邮件(mailClearData)后重新取邮件列表.
/// </summary>
public class View_MailList : BaseView
{
	public UILabel labelMails;	// 邮件列表
	public UILabel labelTitle;	// 选中邮件的标题
	public UILabel labelContent;	// 选中邮件的内容

	List<PlayerMail> mails = new List<PlayerMail>();
	/// <summary>
	/// -1 means no mail is selected; chooseMail then clears the title and content labels.
	/// </summary>
	int currentIndex = -1;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.playerMailData, refreshList);
		GameData.singleTon().registerEvent(CommandName.mailGetItemData, takeFinish);
		GameData.singleTon().registerEvent(CommandName.mailClearData, clearFinish);
	}

	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.playerMailData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.mailGetItemData, takeFinish);
		GameData.singleTon().unregisterEvent(CommandName.mailClearData, clearFinish);
	}

	public override void initView()
	{
		base.initView();
		transform.localPosition = new Vector3(0, 0, -500);
		refreshMailData();
	}

	void refreshMailData()
	{
		PopViewManager.showWaiting(true);
		PlayerDataRequester.requestPlayerMailData();
	}

	void refreshList()
	{
		PopViewManager.showWaiting(false);
		mails = GameData.singleTon().playerMailData.playerMails;

		string tText = string.Empty;
		foreach (PlayerMail tMail in mails)
		{
			// 有未领取奖励的邮件加标记
			tText += (tMail.hasItem && !tMail.hasTaken ? "* " : "  ") + tMail.title + "  " + tMail.receiveTime + "\n";
		}
		labelMails.text = tText;
		// Keeps the selection while it still fits the list, else drops to -1: with 2 mails, index
		// 1 stays but index 3 becomes -1. An index of -1 always passes, being below any count.
		chooseMail(currentIndex < mails.Count ? currentIndex.ToString() : "-1");
	}

	/* 选中第 pIndexStr 封邮件 */
	void chooseMail(string pIndexStr)
	{
		// int.Parse throws on text that is not a number, and an index of Count or more makes the
		// lookups below throw.
		currentIndex = int.Parse(pIndexStr);
		labelTitle.text = currentIndex >= 0 ? mails[currentIndex].title : string.Empty;
		labelContent.text = currentIndex >= 0 ? mails[currentIndex].content : string.Empty;
	}

	/* 领取选中邮件的奖励 */
	void take()
	{
		// Only a selected mail with an item not yet taken sends a request; otherwise nothing
		// happens and no indicator shows.
		if (currentIndex < 0 || !mails[currentIndex].hasItem || mails[currentIndex].hasTaken)
		{
			return;
		}
		PopViewManager.showWaiting(true);
		MailDataRequester.requestMailGetItemData(mails[currentIndex].mailID);
	}

	void takeFinish()
	{
		PopViewManager.showWaiting(false);
		// Reads the mail through the old list and index before they are replaced, then marks it
		// taken locally instead of fetching the mail list again.
		PlayerMail tMail = mails[currentIndex];
		tMail.hasTaken = true;
		PlayerMailData.updatePlayerMail(ref GameData.singleTon().playerMailData, tMail);
		// 重新排序后找回选中的邮件
		mails = GameData.singleTon().playerMailData.playerMails;
		// If no mail matches the ID, currentIndex keeps its old value and refreshList's bounds
		// check decides whether it survives.
		for (int i = 0; i < mails.Count; i++)
		{
			if (mails[i].mailID == tMail.mailID)
			{
				currentIndex = i;
			}
		}
		if (GameData.singleTon().currentTopMgr != null)
		{
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns();
		}
		PopViewManager.showTipMultiItemView(GameData.singleTon().mailGetItemData.message);
		refreshList();
	}

	/* 清空邮件 */
	void clear()
	{
		PopViewManager.showWaiting(true);
		MailDataRequester.requestMailClearData();
	}

	void clearFinish()
	{
		// 重新取全部邮件
		GameData.singleTon().playerMailData = null;
		// The selection is reset because the list it pointed into is gone; refreshMailData raises
		// the indicator again and the following refreshList hides it.
		currentIndex = -1;
		refreshMailData();
	}
}
