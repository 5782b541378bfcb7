/*
 * Draws the sign-in data once in initView from activitySignInCheckData, with no request for it
 * here. Signing in sets the shared isSignIn flag, and while it is true each obtainItemMessage
 * event opens a multi-item tip whose closing runs closeView. OnDestroy clears the flag.
 */
using UnityEngine;

/// <summary>
/// 每日签到: 显示签到天数和签到奖励(activitySignInCheckData, 登录时推送), 点签到发送签到请求.
/// 签到期间 isSignIn 为 true, 得到的物品不由 ObtainItemMessageHandler 弹出, 而由本界面显示, 关闭提示后关闭本界面.
/// </summary>
public class View_SignInList : BaseView
{
	public UILabel labelSeriateCount;	// 连续签到天数
	public UILabel labelTotalCount;	// 累计签到天数
	public UILabel labelRewards;	// 签到奖励
	public GameObject signInButton;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.ActivitySignInExecuteData, signInFinish);
		GameData.singleTon().registerEvent(CommandName.obtainItemMessage, getReward);
	}

	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.ActivitySignInExecuteData, signInFinish);
		GameData.singleTon().unregisterEvent(CommandName.obtainItemMessage, getReward);
		GameData.singleTon().isSignIn = false;
	}

	public override void initView()
	{
		base.initView();
		transform.localPosition = new Vector3(0, 0, -1500);

		ActivitySignInCheckData tData = GameData.singleTon().activitySignInCheckData;
		// Without check data only the button is hidden; the labels keep whatever they held before.
		signInButton.SetActive(tData != null);
		if (tData == null)
		{
			return;
		}
		labelSeriateCount.text = tData.seriateCount.ToString();
		// Shown as total over highest, so 5 of 30 gives "5/30".
		labelTotalCount.text = tData.totalCount + "/" + tData.highestCount;

		string tText = string.Empty;
		foreach (SignInRewardData tReward in tData.signInRewards)
		{
			tText += tReward.index + ". " + ItemPrototype.getItemDataByID(tReward.itemID).itemName + " X" + tReward.itemCount + "\n";
		}
		labelRewards.text = tText;
	}

	/* 签到 */
	void signIn()
	{
		// Set before sending, so any item message arriving from then on is shown by getReward.
		GameData.singleTon().isSignIn = true;
		PopViewManager.showWaiting(true);
		ActivitySignInExecuteDataHandler.requestActivitySignInExecuteData();
	}

	void signInFinish()
	{
		PopViewManager.showWaiting(false);
		signInButton.SetActive(false);
	}

	/* 显示签到得到的物品 */
	void getReward()
	{
		// Outside a sign-in this handler does nothing with the item message.
		if (!GameData.singleTon().isSignIn)
		{
			return;
		}
		PopViewManager.showWaiting(false);
		TipMultiItemView tTipView = PopViewManager.showTipMultiItemView(GameData.singleTon().obtainItemMessage);
		tTipView.closeEvent += closeView;
	}
}
