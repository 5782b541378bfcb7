/// <summary>
/// Static senders for recharge commands. Each builds a JSON object whose cmd field picks the
/// command, adds its arguments and sends it with GameData's sendJSON. Replies come back as events,
/// such as the create-order and check-order events Pay registers for.
/// </summary>
public class RequestRecharge {
	public RequestRecharge ()
	{
	}
	
	public static void RequestRechargeList()
	{
		JSONObject _json = new JSONObject();
		_json.AddField("cmd",CommandName.RechargeList);
		GameData.singleTon().sendJSON(_json);
	}
	
	public static void RequestCreateOrder(string platform,string channel,string paytype, long id)
	{
		JSONObject _json = new JSONObject();
		_json.AddField("cmd",CommandName.RechargeCreateOrder);
		_json.AddField("platform",platform);
		_json.AddField("channel",channel);
		_json.AddField("goodsId",id);
		GameData.singleTon().sendJSON(_json);
	}
	
	public static void RequestCheckOrder(string id)
	{
		JSONObject _json = new JSONObject();
		_json.AddField("cmd", CommandName.RechargeCheckOrder);
		// Check and cancel both name the order with the orderId field.
		_json.AddField("orderId",id);
		GameData.singleTon().sendJSON(_json);
	}
	
	public static void RequestVerify()
	{
		JSONObject _json = new JSONObject();
		_json.AddField("cmd", CommandName.RechargeVerify);
		GameData.singleTon().sendJSON(_json);
	}
	
	public static void RequestCancelOrder(string id)
	{
		JSONObject _json = new JSONObject();
		_json.AddField("cmd", CommandName.RechargeCanelOrder);
		_json.AddField("orderId",id);
		GameData.singleTon().sendJSON(_json);
	}
}
