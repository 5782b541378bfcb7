/*
 * Drives the emperor-visit activity screen, where server replies delivered through GameData events
 * decide which of three panels (visit, broken or done) is shown. Start requests check data, visit
 * sends an execute request, and excuteFinish then switches to the done panel. retrieve sends a
 * request only when the player's gold covers retrieveGold, and retrieveFinish reopens the visit
 * panel when the returned state is 1113. getReward only plays a sound when an item-obtained
 * message arrives.
 */
using UnityEngine;

public class VisitEmperorScene : MonoBehaviour {

    public GameObject visitPart;
    public GameObject visitBrokenPart;
    public GameObject donePart;

    public UILabel labelCount;
    public UILabel labelDoneCount;
    public UILabel labelNeedGold;

	void OnEnable ()
	{
        GameData.singleTon().registerEvent(CommandName.ActivityVisitEmperorCheckData, checkFinish);
        GameData.singleTon().registerEvent(CommandName.ActivityVisitEmperorExecuteData, excuteFinish);
        GameData.singleTon().registerEvent(CommandName.ActivityVisitEmperorRetrieveData, retrieveFinish);
        GameData.singleTon().registerEvent(CommandName.obtainItemMessage, getReward);
	}

	void OnDisable ()
	{
        GameData.singleTon().unregisterEvent(CommandName.ActivityVisitEmperorCheckData, checkFinish);
        GameData.singleTon().unregisterEvent(CommandName.ActivityVisitEmperorExecuteData, excuteFinish);
        GameData.singleTon().unregisterEvent(CommandName.ActivityVisitEmperorRetrieveData, retrieveFinish);
        GameData.singleTon().unregisterEvent(CommandName.obtainItemMessage, getReward);
	}

	// Use this for initialization
	void Start () {
        // The waiting popup stays up until checkFinish hides it.
        PopViewManager.showWaiting();
        // 检查拜访状态
        ActivityVisitEmperorCheckDataHandler.requestActivityVisitEmperorCheckData();
	}

    // 参拜
    void visit()
    {
        // The waiting popup is hidden again in excuteFinish.
        PopViewManager.showWaiting();
        // 执行拜访
        ActivityVisitEmperorExecuteDataHandler.requestActivityVisitEmperorExecuteData();
    }

    // 找回
    void retrieve()
    {
        // Equal gold is enough: with retrieveGold 50, a player holding 50 gold may retrieve.
        if (GameData.singleTon().playerData.gold >= GameData.singleTon().activityVisitEmperorCheckData.retrieveGold)
        {
            PopViewManager.showWaiting();
            ActivityVisitEmperorRetrieveDataHandler.requestActivityVisitEmperorRetrieveData();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Fortune_NotEnoughGold"), false, false);
        }
    }

    // 检查完成
    void checkFinish()
    {
        PopViewManager.showWaiting(false);
        int tState = GameData.singleTon().activityVisitEmperorCheckData.state;
        int tCurrent = GameData.singleTon().activityVisitEmperorCheckData.currentCount;
        int tMax = GameData.singleTon().activityVisitEmperorCheckData.maxCount;
        labelNeedGold.text = GameData.singleTon().activityVisitEmperorCheckData.retrieveGold.ToString();
        // All three panels are hidden first so at most one shows; a state other than 1111, 1112 or
        // 1113 leaves them all hidden.
        visitPart.SetActive(false);
        visitBrokenPart.SetActive(false);
        donePart.SetActive(false);
        if (tState == 1111)
        {
            donePart.SetActive(true);
            // Progress is written as current and max counts through the localized format string.
            labelDoneCount.text = string.Format(Localization.instance.Get("ActivitProgressLaleFormat"), tCurrent, tMax);
        }
        else if (tState == 1112)
        {
            visitBrokenPart.SetActive(true);
        }
        else if (tState == 1113)
        {
            visitPart.SetActive(true);
            labelCount.text = string.Format(Localization.instance.Get("ActivitProgressLaleFormat"), tCurrent, tMax);
        }
    }

    // 拜访完成
    void excuteFinish()
    {
        PopViewManager.showWaiting(false);
        GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_VisitEmperor);
        visitPart.SetActive(false);
        visitBrokenPart.SetActive(false);
        donePart.SetActive(false);
        // Counts are read from the check data, not the execute reply, so they show the values from
        // the last check.
        int tCurrent = GameData.singleTon().activityVisitEmperorCheckData.currentCount;
        int tMax = GameData.singleTon().activityVisitEmperorCheckData.maxCount;
        donePart.SetActive(true);
        labelDoneCount.text = string.Format(Localization.instance.Get("ActivitProgressLaleFormat"), tCurrent, tMax);
    }

    // 找回完成
    void retrieveFinish()
    {
        PopViewManager.showWaiting(false);
        visitPart.SetActive(false);
        visitBrokenPart.SetActive(false);
        donePart.SetActive(false);
        int tState = GameData.singleTon().activityVisitEmperorRetrieveData.state;
        int tCurrent = GameData.singleTon().activityVisitEmperorRetrieveData.currentCount;
        int tMax = GameData.singleTon().activityVisitEmperorRetrieveData.maxCount;
        // Any other returned state leaves all three panels hidden.
        if (tState == 1113)
        {
            visitPart.SetActive(true);
            labelCount.text = string.Format(Localization.instance.Get("ActivitProgressLaleFormat"), tCurrent, tMax);
        }
    }

    // 领取奖励
    void getReward()
    {
        GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_VisitEmperorGetReward);
    }
}
