// The start, shop part: the placeholder prefabs of the item, shop, VIP, recharge, task and glory views, wired as
// their inspectors held them (page and table views, tabs, the VIP view's own component and VIP info).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void shopPrefabs()
        {
            View_ItemList items = prefab<View_ItemList>("View_UI/View_Items/View_ItemList/View_ItemList");
            if (items.itemTable == null)
            {
                items.itemTable = part<PageTableView>(items.gameObject, "itemTable");
                items.nullCells = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    items.nullCells[i] = part<Transform>(items.gameObject, "nullCell_" + i).gameObject;
                }
            }
            // the bag's cell: its use button, which the cell shows for the usable types only
            View_ItemCell itemCell = prefab<View_ItemCell>("View_UI/View_Items/View_ItemList/View_ItemCell");
            if (itemCell.chooseButton.GetComponent<UIButtonMessage>() == null)
            {
                UIButtonMessage use = itemCell.chooseButton.AddComponent<UIButtonMessage>();
                use.target = itemCell.gameObject;
                use.functionName = "choose";
            }
            // the VIP and recharge prefabs are named otherwise than their views
            GameObject vipPrefab = (GameObject)Resources.Load("View_UI/View_VIP/VIP");
            if (vipPrefab.GetComponent<View_Vip>() == null)
            {
                View_Vip vip = vipPrefab.AddComponent<View_Vip>();
                vip.tabView = part<PageTableView>(vipPrefab, "tabView");
                VipInfo info = part<VipInfo>(vipPrefab, "VipInfo");
                info.progress = part<UISlider>(info.gameObject, "progress").gameObject.AddComponent<SliderController>();
                // a package page's buy button (the page hides it once bought)
                VIPContextItem pack = prefab<VIPContextItem>("View_UI/View_VIP/VIPContextItem");
                buttonOn(pack.BuyButton.gameObject, pack.gameObject, "BuyVIPPackgeAction");
            }
            GameObject rechargePrefab = (GameObject)Resources.Load("View_UI/View_Recharge/Recharge");
            if (rechargePrefab.GetComponent<View_Recharge>() == null)
            {
                rechargePrefab.AddComponent<View_Recharge>();
            }
            View_DailyTaskList tasks = prefab<View_DailyTaskList>("View_UI/View_DailyTask/View_DailyTaskList");
            if (tasks.taskTable == null)
            {
                tasks.taskTable = shopTable(tasks.gameObject, "taskTable");
                // a cell's buttons: go to the task's place, take its reward
                View_DailyTaskCell taskCell = prefab<View_DailyTaskCell>("View_UI/View_DailyTask/View_DailyTaskCell");
                buttonOn(taskCell.goButton, taskCell.gameObject, "go");
                buttonOn(taskCell.takeButton, taskCell.gameObject, "take");
            }
            View_GloryList glories = prefab<View_GloryList>("View_UI/View_Glory/View_GloryList/View_GloryList");
            if (glories.gloryTable == null)
            {
                glories.gloryTable = shopTable(glories.gameObject, "gloryTable");
                glories.tabs = tabRow(glories.gameObject, 2);
            }
        }

        // a table whose clipping panel is the one dragged, as stopRolling expects
        static OWTableView shopTable(GameObject pParent, string pName)
        {
            OWTableView table = part<OWTableView>(pParent, pName);
            table.dragPanel = table.tablePanel.gameObject.AddComponent<UIDraggablePanel>();
            return table;
        }
    }
}
