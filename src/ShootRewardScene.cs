/*
 * Runs a reward-shooting activity screen. Start requests the activity check data, and checkFinish
 * then fills the current tab's reward icons, remaining count and cost and starts a countdown.
 * startShoot checks currency and remaining count before showing the rolling view, and shootOne
 * sends one execute request. executeFinish stops the roll on the first obtained item and shows it;
 * closing that popup calls reset, which requests fresh check data. Server replies arrive through
 * GameData events registered in OnEnable and removed in OnDisable, while GameData.isShooting marks
 * a pending draw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootRewardScene : MonoBehaviour {

    public UILabel labelMoney;
    public UILabel labelGold;
    public UISprite[] spriteRewards;
    public UILabel labelCount;
    public UISprite spriteCostSign;
    public UILabel labelCost;
    public UILabel labelTimeLeft;
    public GameObject startButton;
    public GameObject shootButton;
    public GameObject cancelButton;
    public RollingRewardView rollingRewardView;
    public TabView tabView;

    /// <summary>
    /// Reward list for the current tab: fillRewardIcon replaces it and startShoot hands it to the
    /// rolling view.
    /// </summary>
    List<ShootReward> rewards;
    int currentTab;
    /// <summary>
    /// Remaining time, counted down in the same milliseconds that timer accumulates.
    /// </summary>
    long timeCounter;
    long timer;
    bool beginCount;
    /// <summary>
    /// Set once a draw result arrives, so shootOne ignores presses until startShoot clears it for
    /// the next roll.
    /// </summary>
    bool hasShoot;

    void OnEnable()
    {
        GameData.singleTon().registerEvent(CommandName.playerData, refreshPlayerFortune);
        GameData.singleTon().registerEvent(CommandName.ActivityShootRewardCheckData, checkFinish);
        GameData.singleTon().registerEvent(CommandName.ActivityShootRewardExecuteData, executeFinish);
        refreshPlayerFortune();
    }

    void OnDisable()
    {
        GameData.singleTon().unregisterEvent(CommandName.playerData, refreshPlayerFortune);
        GameData.singleTon().unregisterEvent(CommandName.ActivityShootRewardCheckData, checkFinish);
        GameData.singleTon().unregisterEvent(CommandName.ActivityShootRewardExecuteData, executeFinish);
        GameData.singleTon().isShooting = false;
    }

    void OnDestroy()
    {
        GameData.singleTon().isShooting = false;
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < spriteRewards.Length; i++)
        {
            // Icons stay hidden until check data arrives and fillRewardIcon shows them.
            spriteRewards[i].gameObject.SetActive(false);
        }
        tabView.chooseEvent += chooseTab;
        tabView.setInitTab(0);
        refreshPlayerFortune();
        PopViewManager.showWaiting();
        // The waiting popup stays up until checkFinish hides it.
        ActivityShootRewardCheckDataHandler.requestActivityShootRewardCheckData();
    }

    void FixedUpdate()
    {
        if (beginCount)
        {
            // FixedUpdate adds the fixed step in milliseconds; with a 0.02s step each call adds
            // 20, so the label refreshes about once per 50 steps.
            timer += (int)(Time.deltaTime * 1000);
            if (timer >= 1000)
            {
                refreshTime();
            }
        }
    }

    void refreshTime()
    {
        // The whole accumulated timer is subtracted, not exactly 1000, so overshoot is kept. The
        // clamp stops the label from going below zero.
        timeCounter -= timer;
        timeCounter = timeCounter <= 0 ? 0 : timeCounter;
        timer = 0;
        labelTimeLeft.text = UsefulMath.getTime(timeCounter);
    }

    // 0普通，1中级，2高级
    void chooseTab(int pTab)
    {
        // Tabs 0 to 2 map to mode IDs 1 to 3 through currentTab + 1 here and in startShoot and
        // shootOne.
        currentTab = pTab;
        refreshStates();
    }

    // 开始摇奖
    void startShoot()
    {
        // 检查钱够不够
        ShootMode tMode = ActivityShootRewardCheckData.getModeByID(currentTab + 1);
        // costType 1 is checked against money and 2 against gold; for example, a costValue of 100
        // with 80 money shows the error. Other cost types skip the currency check.
        if (tMode.costType == 1 && tMode.costValue > GameData.singleTon().playerData.money)
        {
            PopViewManager.showError(true, Localization.instance.Get("Fortune_NotEnoughMoney"), false, false);
            return;
        }
        else if (tMode.costType == 2 && tMode.costValue > GameData.singleTon().playerData.gold)
        {
            PopViewManager.showError(true, Localization.instance.Get("Fortune_NotEnoughGold"), false, false);
            return;
        }
        // 检查剩余次数（2.0+5)
        if (tMode.leftCount <= 0)
        {
            // A mode with no draws left is refused after the currency checks.
            PopViewManager.showError(true, Localization.instance.Get("Activity_NotEnoughCount"), false, false);
            return;
        }
        // Clearing hasShoot here is what lets shootOne send a request for this roll.
        hasShoot = false;
        rollingRewardView.gameObject.SetActive(true);
        startButton.SetActive(false);
        shootButton.SetActive(true);
        cancelButton.SetActive(true);
        rollingRewardView.startRolling(rewards);
    }

    // 开始抽取
    void shootOne()
    {
        if (hasShoot)
        {
            return;
        }
        // The flag is raised before the request and cleared again by cancelShoot, OnDisable and
        // OnDestroy.
        GameData.singleTon().isShooting = true;
        PopViewManager.showWaiting();
        // 发送抽取请求
        ActivityShootRewardExecuteDataHandler.requestActivityShootRewardExecuteData(currentTab + 1);
    }

    // 停止这次抽取，等待下次抽取
    void cancelShoot()
    {
        GameData.singleTon().isShooting = false;
        rollingRewardView.gameObject.SetActive(false);
        startButton.SetActive(true);
        shootButton.SetActive(false);
        cancelButton.SetActive(false);
    }

    void reset()
    {
        // reset is hooked to the reward popup's close event: it hides the rolling view, restores
        // the start button and re-requests check data so counts and costs refresh.
        cancelShoot();
        PopViewManager.showWaiting();
        // 重新检查
        ActivityShootRewardCheckDataHandler.requestActivityShootRewardCheckData();
    }

    // 刷新玩家钻石银币
    void refreshPlayerFortune()
    {
        labelMoney.text = GameData.singleTon().playerData.money.ToString();
        labelGold.text = GameData.singleTon().playerData.gold.ToString();
    }

    // 填充奖励图标
    void fillRewardIcon()
    {
        // 填充图标
        if (currentTab == 0)
        {
            // Tabs outside 0 to 2 keep the previous list.
            rewards = GameData.singleTon().activityShootRewardCheckData.normalRewards;
        }
        else if (currentTab == 1)
        {
            rewards = GameData.singleTon().activityShootRewardCheckData.mediumRewards;
        }
        else if (currentTab == 2)
        {
            rewards = GameData.singleTon().activityShootRewardCheckData.highRewards;
        }
        for (int i = 0; i < spriteRewards.Length; i++)
        {
            spriteRewards[i].gameObject.SetActive(true);
            // atlasID is parsed as an int and cast to ItemType. The list needs at least as many
            // entries as there are reward sprites.
            spriteRewards[i].atlas = ResourceLoader.loadAtlasByItemType((ItemType)(int.Parse(rewards[i].atlasID)));
            spriteRewards[i].spriteName = rewards[i].icon;
        }
    }

    // 刷新剩余次数、花费等状态
    void refreshStates()
    {
        // 填充图标
        fillRewardIcon();
        // 下方剩余次数等状态
        ShootMode tMode = ActivityShootRewardCheckData.getModeByID(currentTab + 1);
        labelCount.text = tMode.leftCount.ToString();
        labelCount.color = tMode.leftCount > 0 ? Color.yellow : Color.red;
        // costType 1 shows "button_yinbi", and any other cost type shows "button_yuanbao".
        spriteCostSign.spriteName = tMode.costType == 1 ? "button_yinbi" : "button_yuanbao";
        labelCost.text = tMode.costValue.ToString();
    }

    // 检查完成
    void checkFinish()
    {
        PopViewManager.showWaiting(false);
        // endTime is used directly as the remaining time, and each check reply resets the
        // countdown.
        timeCounter = GameData.singleTon().activityShootRewardCheckData.endTime;
        labelTimeLeft.text = UsefulMath.getTime(timeCounter);
        refreshStates();
        // The countdown only starts after the first check reply arrives.
        beginCount = true;
    }

    // 执行抽取完成
    void executeFinish()
    {
        PopViewManager.showWaiting(false);
        // Marking the shot before the delayed popup keeps repeated shoot presses from sending more
        // requests.
        hasShoot = true;
        Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_YuanMenSheJi/YanMenSheJi_eff"));
        StartCoroutine("delayExecuteFinish");
    }

    // （2.0+5），由于客户端动画播放需要1.5秒，所以需要延迟弹出提示
    IEnumerator delayExecuteFinish()
    {
        // The first queued reward message is read as an ObtainItemMessage, and its first item
        // decides where the roll stops.
        ObtainItemMessage tItemMsg = (ObtainItemMessage)GameData.singleTon().battleRewards[0];
        yield return new WaitForSeconds(.5f);
        rollingRewardView.stopRolling(tItemMsg.obtainItems[0].itemID, tItemMsg.obtainItems[0].itemLevel);
        yield return new WaitForSeconds(1f);
        BaseView tBaseView = PopViewManager.showTipMultiItemView(tItemMsg, false);
        tBaseView.closeEvent += reset;
        // The reward queue is emptied after the popup opens, so the next draw's result lands at
        // index 0 again.
        GameData.singleTon().battleRewards.Clear();
    }
}
