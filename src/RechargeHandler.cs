/*
 * The list reply fills rechargeData, and the order-id reply sets its NewOrderID, so rechargeData
 * must already exist when an order id arrives. The check reply calls callEvent and then requests
 * the list again. The verify reply walks the order list and requests a check for each unclaimed
 * order whose state is 0, 1 or 2.
 */
using UnityEngine;

public class RechargeCheckOrderDataHandle : BaseHandler {

	public RechargeCheckOrderDataHandle () {}

	public override void handleJson (int tCmd, string tJsonData)
	{		
		Debug.LogWarning("PayCmd->:" + tCmd);

		JSONObject recData = new JSONObject();
		recData.ParseJson(tJsonData);
		
		GameData.singleTon().callEvent(tCmd);
		// The list request is sent after callEvent, so listeners for the check reply run before
		// the refreshed list is requested.
		RequestRecharge.RequestRechargeList();
	}
}
#region 请求支付列表项回调
public class RechargeListDataHandle : BaseHandler {
	
	public RechargeListDataHandle () {}
	public override void handleJson (int tCmd, string tJsonData)
	{
		Debug.LogWarning("PayCmd->:" + tCmd);
		
		JSONObject recData = new JSONObject();
		recData.ParseJson(tJsonData);
		
		GameData.singleTon ().rechargeData = RechargeDataParser.PaserRechargeData (recData);		
		GameData.singleTon().callEvent(tCmd);
	}
}
#endregion
		
#region 获得orderIDHandle
public class RechargeOrderIDDataHandle : BaseHandler {
	
	public RechargeOrderIDDataHandle () {}
	
	public override void handleJson (int tCmd, string tJsonData)
	{
		Debug.LogWarning("PayCmd:"+tCmd+"::"+ tJsonData.ToString());

		JSONObject recData = new JSONObject();		
		recData.ParseJson(tJsonData);
		// This writes into the existing rechargeData object instead of replacing it, so the list
		// fields that RechargeListDataHandle set stay in place.
		GameData.singleTon().rechargeData.NewOrderID = recData.getStr("orderId");
		GameData.singleTon().callEvent(tCmd);
	}
}
#endregion
		
#region 验证订单列表--回调
public class RechargeVerifyOrderDataHandle : BaseHandler {	
	
	public RechargeVerifyOrderDataHandle () {}

	//验证订单处理
	public override void handleJson (int tCmd, string tJsonData)
	{		
		Debug.LogWarning("PayCmd->:" + tCmd);

		JSONObject recData = new JSONObject();		
		recData.ParseJson(tJsonData);
		int tState = recData.getInt("codeState");
		if(tState == 1)
		{
		JSONObject tArr = recData.GetField("orderList", JSONObject.Type.NULL);
		foreach(JSONObject k in tArr.list)
			{
			int tReceived = k.getInt("received");
			int tOrderState = k.getInt("orderState");
			string tOrderId = k.getStr("orderId");
			Debugger.print("verify order id:" + tOrderId + " state:" + tOrderState + " received:" + tReceived);
			// 未领取过的订单
			if (tReceived == 0) {
				// For example, an order with received 0 and orderState 2 gets a check request,
				// while orderState 3, or received 1 in any state, is skipped. The list is read
				// only when codeState is 1.
				if(tOrderState == 0 || tOrderState == 1 || tOrderState == 2)
				{
				// 验证一条未验证订单
				RequestRecharge.RequestCheckOrder(tOrderId);
				}
			}
		}
		}
	}
}
#endregion
