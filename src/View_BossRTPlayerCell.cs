/*
 * Fills one live boss damage row with the rank, the name, and the damage plus its share, using the
 * localized damage format.
 */
using UnityEngine;

public class View_BossRTPlayerCell : OWTableViewCell
{
	#region 成员

	public UILabel labelRank;
	public UILabel labelName;
	public UILabel labelDamage;

	#endregion

	#region 初始化

	public void configView_BossRTPlayerCell(int pRank, string pName, long pDamage, float pPercent){
		labelRank.text = pRank.ToString();
		labelName.text = pName;
		labelDamage.text = string.Format(Localization.instance.Get("Boss_PlayerDamage"), pDamage, pPercent);
	}

	#endregion
}
