/*
 * Fills one arena ranking row from a player record and forwards its two buttons as index events.
 * Top-list rows get the check button and the first rank badge. Other rows get the fight button and
 * the second badge, except the local player's own row, which gets the third badge and no buttons.
 */
using UnityEngine;

public class View_ArenaCell : OWTableViewCell
{
	#region 成员

	public UISprite heroIcon;
	public UILabel nameLabel;
	public UILabel vipLabel;
	public UILabel levelLabel;
	public UILabel victoryLabel;
	public UILabel rankLabel;
	public UISprite rankSign;

	public GameObject checkButton;
	public GameObject fightButton;

	public event EventWithInt checkEvent;
	public event EventWithInt chooseEvent;

	#endregion

	#region 初始化

	public void configView_ArenaCell(ArenaPlayer pArenaPlayer, bool pIsTop){
		heroIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
		heroIcon.spriteName = pArenaPlayer.iconName;
		nameLabel.text = pArenaPlayer.playerName;
		levelLabel.text = "LV." + pArenaPlayer.level;

		rankLabel.text = pArenaPlayer.rank.ToString();

		checkButton.SetActive(pIsTop);
		fightButton.SetActive(!pIsTop);
		if(pIsTop){
			rankSign.spriteName = "icon_paiming_yunqiu_01";
		}else{
			rankSign.spriteName = "icon_paiming_yunqiu_02";
			if(pArenaPlayer.playerID == GameData.singleTon().playerData.playerID){
				rankSign.spriteName = "icon_paiming_yunqiu_03";
				checkButton.SetActive(false);
				fightButton.SetActive(false);
			}
		}

		// The loss streak shows only when there are losses and no wins. Every other case,
		// including no wins and no losses, shows the win count in green.
		if(pArenaPlayer.continuousLose > 0 && pArenaPlayer.continuousWin == 0){
			victoryLabel.color = Color.red;
			victoryLabel.text = string.Format(Localization.instance.Get("Arena_ContinuousLose"), pArenaPlayer.continuousLose);
		}else{
			victoryLabel.color = Color.green;
			victoryLabel.text = string.Format(Localization.instance.Get("Arena_ContinuousWin"), pArenaPlayer.continuousWin);
		}
	}

	#endregion

	#region 事件处理

	void check(){
		if(checkEvent != null){
			checkEvent(mIndex);
		}
	}

	void choose(){
		if(chooseEvent != null){
			chooseEvent(mIndex);
		}
	}

	#endregion
}
