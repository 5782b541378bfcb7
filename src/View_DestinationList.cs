/*
 * Paged list of tasks. Enabling the view subscribes to swipes and to playerTaskData updates, then
 * requests that data behind a waiting indicator. The update handler rebuilds the list with
 * claimable tasks first and reloads the table, which asks this class for the count and the cells.
 * Choosing a cell requests that task's reward, and disabling the view removes both subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_DestinationList : BaseView, PageTableViewDelegate
{
    public PageTableView destinationTable;
    public UILabel labelPage;

    private List<TaskData> tasks;
    private bool turningEnable = true;

    private void Awake()
    {
        // The delegate is set once in Awake, before OnEnable first requests data.
        destinationTable.setDelegate(this, 4, 1);
    }
    private void OnEnable()
    {
        FingerGestures.OnSwipe += swipeToTurnPage;
        GameData.singleTon().registerEvent(CommandName.playerTaskData, refreshList);
        initView();
    }
    private void OnDisable()
    {
        FingerGestures.OnSwipe -= swipeToTurnPage;
        GameData.singleTon().unregisterEvent(CommandName.playerTaskData, refreshList);
    }

    public override void initView()
    {
        base.initView();

        PopViewManager.showWaiting(true);
        PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerTaskData);
    }

    private void refreshList()
    {
        PopViewManager.showWaiting(false);

        tasks = new List<TaskData>();
        List<TaskData> dataTask = TaskPrototype.getDataTask();
        foreach (var item in dataTask)
        {
            if (PlayerTaskData.isTaskPassed(item.taskID) && !PlayerTaskData.isTaskTaken(item.taskID))
            {
                // Inserting at the front reverses the claimable tasks: with A, B, C where B and C
                // are claimable, the order becomes C, B, A.
                tasks.Insert(0, item);
            }
            else
            {
                tasks.Add(item);
            }
        }

        destinationTable.reloadData();
    }

    private void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (!turningEnable)
        {
            return;
        }

        // Swipes starting in the top or bottom 15% are ignored, so on a 1000-pixel-high screen
        // startPos.y must lie between 150 and 850.
        if (startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f)
        {
            return;
        }

        if (direction == FingerGestures.SwipeDirection.Left)
        {
            destinationTable.nextPage();
        }
        else if (direction == FingerGestures.SwipeDirection.Right)
        {
            destinationTable.lastPage();
        }
    }

    /// <summary>
    /// These toggle turningEnable, which swipeToTurnPage checks first.
    /// </summary>
    private void enableTurn()
    {
        turningEnable = true;
    }
    private void disableTurn()
    {
        turningEnable = false;
    }

    private void choose(int pIndex)
    {
        // The waiting indicator is hidden only in refreshList.
        PopViewManager.showWaiting(true);
        TaskDataRequester.requestTaskTakeRewardData(tasks[pIndex].taskID);
    }

    #region PageTableView Delegate

    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        // tasks is null until refreshList has run.
        return tasks.Count;
    }

    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {
        View_DestinationCell Cell = ((GameObject)Instantiate(Resources.Load("View_UI/View_Activities/View_Destination/View_DestinationCell"))).GetComponent<View_DestinationCell>();
        Cell.configView_DestinationCell(tasks[pIndex]);
        Cell.chooseEvent += new EventWithInt(choose);

        return Cell;
    }
    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        // Shows current/total, or 0/0 when there are no pages.
        if (destinationTable.totalPage > 0)
        {
            labelPage.text = destinationTable.currentPageIndex + "/" + destinationTable.totalPage;
        }
        else
        {
            labelPage.text = "0/0";
        }
    }

    #endregion PageTableView Delegate
}
