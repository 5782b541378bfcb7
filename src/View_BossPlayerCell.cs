/*
 * Fills one row of a boss ranking page: the rank followed by a colon, the name, the damage with
 * its share, and the reward count, using localized format strings.
 */
using UnityEngine;

public class View_BossPlayerCell : MonoBehaviour
{
	#region 成员
	
	public UILabel labelRank;
	public UILabel labelName;
	public UILabel labelDamage;
	public UILabel labelReward;

	#endregion

	#region 初始化

	public void configView_BossPlayerCell(int pRank, string pName, long pDamage, float pPercent, int pReward){
		labelRank.text = pRank.ToString() + ":";
		labelName.text = pName;
		labelDamage.text = string.Format(Localization.instance.Get("Boss_PlayerDamage"), pDamage, pPercent);
		labelReward.text = string.Format(Localization.instance.Get("Boss_GetReward"), pReward);
	}

	#endregion
}
