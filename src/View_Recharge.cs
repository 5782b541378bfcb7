/*
 * Asks for the recharge list when opened and redraws its labels from rechargeData whenever the
 * RechargeList event fires; buying is passed straight to Pay with no follow-up here.
 */
using UnityEngine;

/// <summary>
/// 充值: 显示充值列表(rechargeData), 选一项交给 Pay 下单和支付; 支付确认后 Pay 的流程会重新取充值列表.
/// </summary>
public class View_Recharge : BaseView
{
	public UILabel labelItems;	// 充值项
	public UILabel labelGold;	// 玩家的元宝
	public UILabel labelVip;	// VIP 等级

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.RechargeList, refreshList);
	}

	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.RechargeList, refreshList);
	}

	public override void initView()
	{
		base.initView();
		transform.localPosition = new Vector3(0, 0, -500);
		PopViewManager.showWaiting(true);
		RequestRecharge.RequestRechargeList();
	}

	void refreshList()
	{
		PopViewManager.showWaiting(false);
		RechargeData tData = GameData.singleTon().rechargeData;
		labelGold.text = NounMapper.getShortNumber(tData.CurrentCoinCount);
		labelVip.text = "VIP" + tData.CurrentVipLevel;

		string tText = string.Empty;
		foreach (RechargeItem tItem in tData.items)
		{
			// Each row reads Description, Count, an optional +HandselCount, then Price: Count 60
			// with HandselCount 6 gives "60+6", while a HandselCount of 0 adds nothing.
			tText += tItem.Description + "  " + tItem.Count;
			if (tItem.HandselCount > 0)
			{
				tText += "+" + tItem.HandselCount;
			}
			tText += "  " + tItem.Price + "\n";
		}
		labelItems.text = tText;
	}

	/* 购买第 pIndexStr 个充值项 */
	void buy(string pIndexStr)
	{
		Pay.Instance.RechargeBuy(int.Parse(pIndexStr));
	}
}
