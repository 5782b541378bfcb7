/*
 * Shows one merit task: its name and icon, a passed marker, and the first reward item with quality
 * colour, name and short count. Exactly one of three state signs is shown: index 0 for passed but
 * unclaimed, 1 for passed and claimed, and 2 for not passed.
 */
using UnityEngine;

public class View_MeritCell : PageTableViewCell
{
	#region 成员

	public UILabel labelName;
	public UISprite spriteIcon;
	public GameObject passedSign;
	public UILabel labelRewardName;
	public UISprite spriteRewardIcon;
	public GameObject[] stateSigns;

	public event EventWithInt chooseEvent;
	public event EventWithInt checkEvent;

	#endregion

	#region 初始化

	public void configView_MeritCell(TaskData pTask)  {
		labelName.text = pTask.taskName;
		spriteIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.destination);
		spriteIcon.spriteName = pTask.taskIcon;
		passedSign.SetActive(PlayerTaskData.isTaskPassed(pTask.taskID));

		// Only the first reward item is shown, so a task needs at least one obtain item.
		ObtainItem item = pTask.rewards.obtainItems[0];
		ItemData itemData = ItemPrototype.getItemDataByID(item.itemID);
		labelRewardName.text = Localization.instance.Get("Activity_Reward") +
				NounMapper.getColorStrByQuality(ItemPrototype.getQualityByID(item.itemID)) +
				itemData.itemName + "X" + NounMapper.getShortNumber(item.count);
		spriteRewardIcon.atlas = ResourceLoader.loadAtlasByItemType((ItemType)itemData.type);
		spriteRewardIcon.spriteName = itemData.itemIcon;

		// All signs are hidden first so that only the one chosen below stays visible. stateSigns
		// needs at least three entries.
		for(int i = 0; i < stateSigns.Length; i++){
			stateSigns[i].SetActive(false);
		}
		
		if(PlayerTaskData.isTaskPassed(pTask.taskID)){
			if(PlayerTaskData.isTaskTaken(pTask.taskID)){
				stateSigns[1].SetActive(true);
			}else{
				stateSigns[0].SetActive(true);
			}
		}else{
			stateSigns[2].SetActive(true);
		}
	}

	#endregion

	#region 事件处理

	void choose(){
		if(chooseEvent != null){
			chooseEvent(mIndex);
		}
	}

	void check(){
		if(checkEvent != null){
			checkEvent(mIndex);
		}
	}

	#endregion
}
