/*
 * Page table cell for one task. It shows the name and icon, the remaining count or a reached
 * message, the first reward in its quality colour, and one of three state signs. Choosing the cell
 * raises chooseEvent with its index.
 */
using UnityEngine;

public class View_DestinationCell : PageTableViewCell
{
    public event EventWithInt chooseEvent;

    public UILabel labelName;
    public UILabel labelTimeLeft;
    public UISprite spriteIcon;
    public UILabel labelReward;
    public UISprite spriteRewardIcon;
    public GameObject[] stateSigns;

    public void configView_DestinationCell(TaskData pTask)
    {
        labelName.text = pTask.taskName;

        spriteIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.destination);
        spriteIcon.spriteName = pTask.taskIcon;

        // Progress comes from player task data. A condition of 10 with progress 7 leaves 3, while
        // progress of 10 or more shows the reached text.
        int leftCount = pTask.taskCondition - PlayerTaskData.getProcessCountByTaskID(pTask.taskID);
        if (leftCount <= 0)
        {
            labelTimeLeft.text = Localization.instance.Get("Activity_Reached");
        }
        else
        {
            labelTimeLeft.text = string.Format(Localization.instance.Get(NounMapper.getLeftStringFormatByTaskType(pTask.taskType)), leftCount);
        }

        // Only the first reward is shown, so rewards must hold at least one item.
        ObtainItem obtainItem = pTask.rewards.obtainItems[0];
        ItemData itemData = ItemPrototype.getItemDataByID(obtainItem.itemID);

        labelReward.text = Localization.instance.Get("Activity_Reward") + NounMapper.getColorStrByQuality(ItemPrototype.getQualityByID(obtainItem.itemID)) + itemData.itemName + "X" + NounMapper.getShortNumber(obtainItem.count);

        spriteRewardIcon.atlas = ResourceLoader.loadAtlasByItemType((ItemType)itemData.type);
        spriteRewardIcon.spriteName = itemData.itemIcon;

        // All signs are cleared and then one is set: 0 for passed but not taken, 1 for passed and
        // taken, 2 for not passed. At least three signs are needed.
        for (int i = 0; i < stateSigns.Length; i++)
        {
            stateSigns[i].SetActive(false);
        }
        if (PlayerTaskData.isTaskPassed(pTask.taskID))
        {
            if (PlayerTaskData.isTaskTaken(pTask.taskID))
            {
                stateSigns[1].SetActive(true);
            }
            else
            {
                stateSigns[0].SetActive(true);
            }
        }
        else
        {
            stateSigns[2].SetActive(true);
        }
    }

    private void choose()
    {
        if (chooseEvent != null)
        {
            chooseEvent(mIndex);
        }
    }
}
