/*
 * Shows the SoundManager's music and sound flags through two sign objects and sends redeem-code
 * and feedback text to the server. Each toggle flips the manager's flag and then rereads it in
 * refreshSwitches, so the signs follow the manager, not a local copy. Each text request clears its
 * input only when its reply event arrives.
 */
using UnityEngine;

/// <summary>
/// 设置: 音乐和音效开关, 兑换码(cdKeyData, 得到的物品由 obtainItemMessage 推送显示), 用户反馈(feedBackData).
/// </summary>
public class View_Settings : BaseView
{
	public UIInput inputCDKey;
	public UIInput inputFeedBack;
	public GameObject musicOnSign;
	public GameObject soundOnSign;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.cdKeyData, cdKeyFinish);
		GameData.singleTon().registerEvent(CommandName.feedBackData, feedBackFinish);
	}

	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.cdKeyData, cdKeyFinish);
		GameData.singleTon().unregisterEvent(CommandName.feedBackData, feedBackFinish);
	}

	public override void initView()
	{
		base.initView();
		transform.localPosition = new Vector3(0, 0, -500);
		refreshSwitches();
	}

	void refreshSwitches()
	{
		musicOnSign.SetActive(GameData.singleTon().currentSoundMgr.isMusicOn());
		soundOnSign.SetActive(GameData.singleTon().currentSoundMgr.isSoundOn());
	}

	/* 音乐开关 */
	void switchMusic()
	{
		SoundManager tSoundMgr = GameData.singleTon().currentSoundMgr;
		tSoundMgr.setMusicOn(!tSoundMgr.isMusicOn());
		refreshSwitches();
	}

	/* 音效开关 */
	void switchSound()
	{
		SoundManager tSoundMgr = GameData.singleTon().currentSoundMgr;
		tSoundMgr.setSoundOn(!tSoundMgr.isSoundOn());
		refreshSwitches();
	}

	/* 兑换 */
	void sureCDKey()
	{
		// Empty input sends nothing and leaves the waiting indicator off; whitespace still counts
		// as text here.
		if (inputCDKey.text.Length == 0)
		{
			return;
		}
		PopViewManager.showWaiting(true);
		CommonDataRequester.requestCDKeyData(inputCDKey.text);
	}

	/// <summary>
	/// Only the reply clears the input, so the code stays in the field until the server answers.
	/// </summary>
	void cdKeyFinish()
	{
		PopViewManager.showWaiting(false);
		inputCDKey.text = string.Empty;
	}

	/* 发送反馈 */
	void sureFeedBack()
	{
		if (inputFeedBack.text.Length == 0)
		{
			return;
		}
		PopViewManager.showWaiting(true);
		CommonDataRequester.requestFeedBackData(inputFeedBack.text);
	}

	void feedBackFinish()
	{
		PopViewManager.showWaiting(false);
		inputFeedBack.text = string.Empty;
	}
}
