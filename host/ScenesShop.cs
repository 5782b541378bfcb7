// The start, shop part: the placeholder prefabs of the item, shop, VIP, recharge, task and glory views, wired as
// their inspectors held them (page and table views, tabs, the VIP view's own component and VIP info).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void shopPrefabs()
        {
            View_ItemList items = shopPrefab<View_ItemList>("View_UI/View_Items/View_ItemList/View_ItemList");
            if (items.itemTable == null)
            {
                items.itemTable = shopPart<PageTableView>(items.gameObject, "itemTable");
                items.nullCells = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    items.nullCells[i] = shopPart<Transform>(items.gameObject, "nullCell_" + i).gameObject;
                }
            }
            // the VIP and recharge prefabs are named otherwise than their views
            GameObject vipPrefab = (GameObject)Resources.Load("View_UI/View_VIP/VIP");
            if (vipPrefab.GetComponent<View_Vip>() == null)
            {
                View_Vip vip = vipPrefab.AddComponent<View_Vip>();
                vip.tabView = shopPart<PageTableView>(vipPrefab, "tabView");
                VipInfo info = shopPart<VipInfo>(vipPrefab, "VipInfo");
                info.progress = shopPart<UISlider>(info.gameObject, "progress").gameObject.AddComponent<SliderController>();
            }
            GameObject rechargePrefab = (GameObject)Resources.Load("View_UI/View_Recharge/Recharge");
            if (rechargePrefab.GetComponent<View_Recharge>() == null)
            {
                rechargePrefab.AddComponent<View_Recharge>();
            }
            View_DailyTaskList tasks = shopPrefab<View_DailyTaskList>("View_UI/View_DailyTask/View_DailyTaskList");
            if (tasks.taskTable == null)
            {
                tasks.taskTable = shopTable(tasks.gameObject, "taskTable");
            }
            View_GloryList glories = shopPrefab<View_GloryList>("View_UI/View_Glory/View_GloryList/View_GloryList");
            if (glories.gloryTable == null)
            {
                glories.gloryTable = shopTable(glories.gameObject, "gloryTable");
                glories.tabs = new UIImageButton[] { shopPart<UIImageButton>(glories.gameObject, "tab_0"), shopPart<UIImageButton>(glories.gameObject, "tab_1") };
            }
        }

        static int shopPartCount;

        // a part of a prefab: a placeholder object out of the scene (no life cycle), below pParent
        static T shopPart<T>(GameObject pParent, string pName) where T : Component
        {
            GameObject g = (GameObject)Resources.Load("host/shop" + (shopPartCount++) + "/" + pName);
            g.transform.parent = pParent.transform;
            return g.GetComponent<T>() ?? g.AddComponent<T>();
        }

        // a table whose clipping panel is the one dragged, as stopRolling expects
        static OWTableView shopTable(GameObject pParent, string pName)
        {
            OWTableView table = shopPart<OWTableView>(pParent, pName);
            table.dragPanel = table.tablePanel.gameObject.AddComponent<UIDraggablePanel>();
            return table;
        }

        static T shopPrefab<T>(string pPath) where T : Component
        {
            return ((GameObject)Resources.Load(pPath)).GetComponent<T>();
        }
    }
}
