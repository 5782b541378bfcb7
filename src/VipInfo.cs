/*
 * Shows the player's VIP level and either recharge progress toward the next level or a full panel.
 * It requests the recharge list on start and redraws whenever the recharge-list or player-data
 * event fires.
 */
using UnityEngine;

public class VipInfo : MonoBehaviour {

	

	
	public UILabel LevelLabel;
	public UILabel ProgressLabel;
	public SliderController progress;
	public UILabel RechargeGainLabel;
	public UILabel UpLevelLabel;

    public GameObject rechargePanel;
    public GameObject fullPancel;
    public UILabel fullLabelText;

    void Start(){
        GameData.singleTon().registerEvent(CommandName.RechargeList, UpdateDate);
        GameData.singleTon().registerEvent(CommandName.playerData, UpdateDate);
        RequestRecharge.RequestRechargeList();
	}

    void OnDestroy() {
        GameData.singleTon().unregisterEvent(CommandName.RechargeList, UpdateDate);
        GameData.singleTon().unregisterEvent(CommandName.playerData, UpdateDate);
    }

	void UpdateDate(){
		UpdateLevelView();
	}

	void UpdateLevelView(){

        // Nothing is drawn until recharge data exists.
        if (GameData.singleTon().rechargeData == null) {
            return;
        }

		LevelLabel.text = "VIP"+ GameData.singleTon().rechargeData.CurrentVipLevel;
		
		VipData vip = VipPrototype.getVipDataByLevel(GameData.singleTon().rechargeData.CurrentVipLevel);

        // When the lookup returns an entry for the current level, its goldRequired is the target
        // for the next level. With 1000 required and 250 recharged, the labels show 750 and
        // 250/1000 and the slider sits at 0.25. Otherwise the full panel shows only the total
        // recharged.
        if (vip.level == GameData.singleTon().rechargeData.CurrentVipLevel) {
            rechargePanel.SetActive(true);
            fullPancel.SetActive(false);
            UpLevelLabel.text = "VIP"+(GameData.singleTon().rechargeData.CurrentVipLevel+1);
            int currentCost = GameData.singleTon().rechargeData.CurrentTotalRechargeCount;
            RechargeGainLabel.text = (vip.goldRequired - currentCost).ToString();
            ProgressLabel.text = currentCost + "/" + vip.goldRequired;
            progress.slideTo(currentCost * 1f / vip.goldRequired, 0f, 0f);
        } else {
            rechargePanel.SetActive(false);
            fullPancel.SetActive(true);
            fullLabelText.text = GameData.singleTon().rechargeData.CurrentTotalRechargeCount.ToString();
        }
	}
}
