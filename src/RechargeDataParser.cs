/*
 * Turns a recharge reply into RechargeData. Gold, cumulative recharge and VIP level come from the
 * top level, then one RechargeItem per goodsList entry, each parsed by PaserRechargeItem.
 */
using System.Collections.Generic;


public static class RechargeDataParser
{
	public static RechargeItem PaserRechargeItem(JSONObject json)
	{
		RechargeItem _item = new RechargeItem();
		_item.Id = json.getInt("goodsId");
		_item.Description = json.getStr("goodsInfo");
		_item.Count = json.getInt("goodsCount");
		_item.HandselCount = json.getInt("presentCount");
		// Both prices are read as whole ints.
		_item.Price = json.getInt("orderMoney");
		_item.OriginalPrice = json.getInt("originalMoney");
		_item.Order = json.getInt("order");
		return _item;
	}
	
	public static RechargeData PaserRechargeData(JSONObject json)
	{
		RechargeData _rechargeData = new RechargeData();
		_rechargeData.CurrentCoinCount = json.getInt("golden");
		_rechargeData.CurrentTotalRechargeCount = json.getInt("goldenExp");
		_rechargeData.CurrentVipLevel = json.getInt("vipLevel");
		_rechargeData.items = new List<RechargeItem>();
		// Items keep goodsList order, and an empty goodsList gives an empty items list.
		foreach(JSONObject _rechargeJson in json.GetField("goodsList").list)
		{
			RechargeItem _item = RechargeDataParser.PaserRechargeItem(_rechargeJson);
			_rechargeData.items.Add(_item);
		}
		return _rechargeData;
	}
}
