/*
 * Shows VIP packages as a paged table, one package per page, and leads to the recharge screen.
 * initView reloads the still-empty table, registers for vipGoodsData, starts the activity
 * indicator and requests the goods. When the data arrives, the table jumps to the page of the
 * player's VIP level, reloads and stops the indicator. Swipes page the table and refresh the
 * arrows, and OnScrollFinish snaps the dragged panel to pages 850 units wide.
 */
using UnityEngine;
using System.Collections;

public class View_Vip : BaseView, PageTableViewDelegate {


    public PageTableView tabView;

    public GameObject leftArrow;
    public GameObject rightArrow;

    void Start() {

    }

    public void initView() {
        base.initView();
        transform.localPosition = new Vector3(0, 0, -2900);

        // Uses the player's VIP level, but at least 1, which is the same value later set as
        // currentPageIndex; VIP 0 therefore maps to page 1.
        tabView.setDelegate(this, 1, Mathf.Max(1, GameData.singleTon().rechargeData.CurrentVipLevel));

        // Reloads before any data arrives; numberOfCellInTableView returns 0 while vipGoodsData is
        // null.
        tabView.reloadData();
        GameData.singleTon().registerEvent(CommandName.vipGoodsData, OnUpdateVipData);
        LoadingView.StartActivityIndicator();
        ItemDataRequester.requestVipGoodsData();

        FingerGestures.OnSwipe += OnSwipeEvent;

    }

    void OnUpdateVipData() {

        UpdateArrow();

        tabView.currentPageIndex = Mathf.Max(1, GameData.singleTon().rechargeData.CurrentVipLevel);
        tabView.reloadData();
        LoadingView.StopActivityIndicator();
    }


    IEnumerator GoCurrentPage() {
        yield return new WaitForSeconds(1);
        tabView.currentPageIndex = Mathf.Max(1, GameData.singleTon().rechargeData.CurrentVipLevel);
    }


    void OnSwipeEvent(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {

        if (direction == FingerGestures.SwipeDirection.Left) {
            tabView.nextPage();
        } else if (direction == FingerGestures.SwipeDirection.Right) {
            tabView.lastPage();
        }
        UpdateArrow();

    }

    void UpdateArrow() {
        // The left arrow shows from page 2 on. The right arrow shows while currentPageIndex is
        // below the goods count, so with 10 goods it shows up to page 9.
        if (tabView.currentPageIndex - 1 > 0) {
            leftArrow.SetActive(true);
        } else {
            leftArrow.SetActive(false);
        }
        if (GameData.singleTon().vipGoodsData !=null && tabView.currentPageIndex < GameData.singleTon().vipGoodsData.vipGoods.Count) {
            rightArrow.SetActive(true);
        } else {
            rightArrow.SetActive(false);
        }
    }


    void OnDestroy() {
        GameData.singleTon().unregisterEvent(CommandName.vipGoodsData, OnUpdateVipData);
        FingerGestures.OnSwipe -= OnSwipeEvent;
    }


    void OnScrollFinish(UIDraggablePanel panel) {

        float offsetValue = panel.transform.localPosition.x;

        // Snaps to the nearest multiple of 850 unless the panel is within 20 units of it. At x
        // -1740, num is -2 and cutValue is 40, so the panel moves by +40 to -1700; at -1720,
        // cutValue is 20 and the panel stays.
        int num = Mathf.RoundToInt((float)offsetValue / 850);
        int cutValue = Mathf.Abs((int)offsetValue - num * 850);
        Debugger.print("cutValue:" + cutValue);
        if (cutValue > 20) {
            Vector3 tempP = new Vector3(num * 850, panel.transform.localPosition.y, panel.transform.localPosition.z);
            panel.MoveRelative(tempP - panel.transform.localPosition);
        }

    }

    #region 充值

    void GoVipOrCharge() {
        // Closes this view before opening the charge screen.
        closeView();
        GameData.singleTon().currentTopMgr.funcMgr.openCharge();
    }




    #endregion

    #region implemented abstract members of PageTableViewDelegate

    public int numberOfCellInTableView(PageTableView table) {

        if (GameData.singleTon().vipGoodsData == null) {
            return 0;
        }

        return GameData.singleTon().vipGoodsData.vipGoods.Count;

    }

    public PageTableViewCell configCellAtIndex(PageTableView table, int index) {

        VIPContextItem item = NGUITools.AddChild(table.gameObject,
            (GameObject)Resources.Load("View_UI/View_VIP/VIPContextItem")).GetComponent<VIPContextItem>();

        item.transform.localPosition = Vector3.zero;
        item.SetVIPData(GameData.singleTon().vipGoodsData.vipGoods[index]);
        item.name = "Item" + index;

        return item;
    }

    public void finishLoad(PageTableView pPageTable, int pNullCount) {
    }

    #endregion



}
