/*
 * Runs an in-app purchase from item choice to server check. RechargeBuy keeps the chosen
 * RechargeItem and asks the server for an order ID. The create-order reply reaches
 * CreateOrderCallBack, which passes that ID and the item to NdCP.Instance.BuyAsyn. NdCP's
 * BuyFinishEvent then calls BuyFinish. On success it saves the returned serial in PlayerPrefs and
 * requests an order check; on failure it requests a check or a cancel. The lazily built instance
 * registers its handlers in its constructor, and CleanUp removes them.
 */
using UnityEngine;
using System.Collections;

public class Pay
{
	/// <summary>
	/// PlayerPrefs key of the comma-joined list of order serials that PushOrder and PopOrder
	/// maintain.
	/// </summary>
	public static string OrderListKey = "pay.order.list";
	public enum PayState:int
	{
		PayStateNULL=0, PayStateGetOrderId=1, PayStaatePaying=2, PayStatePayBack=3
	};
	private PayState state;
	private static Pay _pay;
	private RechargeItem currentRechargeItem;
	
	private Pay ()
	{
		GameData.singleTon().registerEvent(CommandName.RechargeCreateOrder, CreateOrderCallBack);
		GameData.singleTon().registerEvent(CommandName.RechargeCheckOrder, CheckOrderCallback);
		NdCP.Instance.BuyFinishEvent+=BuyFinish;
	}
	public static Pay Instance {
		get{
			if(_pay == null)
			{
				_pay = new Pay();	
			}
			return _pay;
		}
	}
	
	public void CleanUp()
	{
		GameData.singleTon().unregisterEvent(CommandName.RechargeCreateOrder, CreateOrderCallBack);
		GameData.singleTon().unregisterEvent(CommandName.RechargeCheckOrder, CheckOrderCallback);
		NdCP.Instance.BuyFinishEvent-=BuyFinish;
		// Clearing the field makes the next Instance call build a new Pay, whose constructor
		// registers the handlers again.
		_pay = null;
	}
	
	void CreateOrderCallBack()
	{
		Debug.LogWarning("-----Pay");
		LoadingView.StopActivityIndicator();
		Debugger.print("get order uuid:"+GameData.singleTon().rechargeData.NewOrderID);
		// CommintPay reads currentRechargeItem, so RechargeBuy must have run before this reply
		// arrives.
		CommintPay();
	}
	
	void CheckOrderCallback()
	{
		LoadingView.StopActivityIndicator();
	}
	
	void CommintPay()
	{
		
		// A missing saved server ID gives -1. getGamServerByID then returns a fresh GameServer
		// with serverID -1, and its name goes into the comma-joined player name, server name,
		// player ID, gold, VIP level and player level.
		int _serverId = PlayerPrefs.GetInt(GameData.singleTon().username+"LastServerID", -1);
		string extendedInfo = GameData.singleTon().playerData.playerName+","
			+ServerListData.getGamServerByID(_serverId).servername+","+GameData.singleTon().playerData.playerID+","+
			GameData.singleTon().playerData.gold+","
			+ GameData.singleTon().playerData.vipLevel + "," + GameData.singleTon().playerData.playerLevel;
		Debugger.print("buy :"+currentRechargeItem.Description);
		// The item ID is sent as a string and the quantity is fixed at 1.
		NdCP.Instance.BuyAsyn(GameData.singleTon().rechargeData.NewOrderID,""+currentRechargeItem.Id,currentRechargeItem.Description,
			(float)currentRechargeItem.Price,(double)currentRechargeItem.OriginalPrice,1,currentRechargeItem.Description, extendedInfo);
		Debugger.print("CommintPay");
	}
	
	void BuyFinish(Hashtable message)
	{
		// result and error arrive as numeric strings, and int.Parse throws if either is absent or
		// not a number.
		bool _success = int.Parse((string)message["result"])==1;
		if(!_success)
		{
			int _errorMsg = int.Parse((string)message["error"]);
			string _msg;
			switch(_errorMsg)
			{
			case -12:
				_msg="用户取消操作";
				break;
			case -2:
				_msg="网络连接错误";
				break;
			case -10:
				_msg="服务端处理失败";
				// Codes -10 and -4004 re-check the order instead of cancelling it, and they return
				// before the message is logged.
				RequestRecharge.RequestCheckOrder(GameData.singleTon().rechargeData.NewOrderID);
				return;
			case -4004:
				_msg="支付订单已提交";
				
				RequestRecharge.RequestCheckOrder(GameData.singleTon().rechargeData.NewOrderID);
				return;
			default:
				_msg="购买过程发生错误";
				break;
			}
			Debugger.print(_msg);
			RequestRecharge.RequestCancelOrder(GameData.singleTon().rechargeData.NewOrderID);
			return;
		}
		string _orderId = (string)message["CooOrderSerial"];
		PushOrder(_orderId);
		Debugger.print("order:"+_orderId);
		// The indicator started here is stopped by CheckOrderCallback when the check reply
		// arrives.
		LoadingView.StartActivityIndicator();
		
		RequestRecharge.RequestCheckOrder(_orderId);
	}
	
	public void PushOrder(string orderId)
	{
		string _orders = PlayerPrefs.GetString(OrderListKey, string.Empty);
		// Each ID is prefixed with a comma: starting from empty, pushing A then B stores ,A,B.
		_orders = _orders + ","+orderId;
		PlayerPrefs.SetString(OrderListKey, _orders);
		PlayerPrefs.Save();
	}
	
	public void PopOrder(string orderId)
	{
		string _orders = PlayerPrefs.GetString(OrderListKey, string.Empty);
		// Removing A from ,A,B leaves ,B.
		_orders = _orders.Replace ("," + orderId, string.Empty);
		PlayerPrefs.SetString(OrderListKey, _orders);
		PlayerPrefs.Save();
	}
	
	public string[] Orders
	{
		get
		{
			// The stored value starts with a comma, so the first element is empty: ,A,B splits
			// into an empty string, A and B.
			return PlayerPrefs.GetString(OrderListKey, string.Empty).Split(',');
		}
	} 
	
	public void RechargeBuy(int index)
	{
		Debugger.print("RechargeBuy");
		LoadingView.StartActivityIndicator();
		Debugger.print("RechargeBuy:"+index);
		// An index outside items throws before any request is sent.
		currentRechargeItem = GameData.singleTon().rechargeData.items[index];
		RequestRecharge.RequestCreateOrder(GameData.singleTon().gamePlatform.ToString(),GameData.singleTon().gameChannel.ToString(),
		                                           string.Empty,currentRechargeItem.Id);
	}
}
