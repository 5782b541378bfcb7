/*
 * Handles a recharge order result. A result other than 1 is logged, and shown as an error popup
 * only when orderId matches rechargeData.NewOrderID. A result of 1 requests the recharge list.
 */
using System.Collections.Generic;

public class VIPInfoDataHandle : BaseHandler {
	public VIPInfoDataHandle()  : base(){
	}
	public override void handleJson (int tCmd , string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		ObtainItemMessage tMSG = new ObtainItemMessage ();
		
		
		tMSG.obtainItems = new List<ObtainItem> ();
		JSONObject tJsonData1 = json.GetField ("packageData", JSONObject.Type.NULL);//总数据流
		foreach (JSONObject obj in tJsonData1.list) {				
			ObtainItem tOI = new ObtainItem ();
					tOI.count = obj.getInt ("count"); 				
					
		}
		int result=json.getInt ("result");
		string orderID=json.getStr("orderId");
		if(result!=1){
			Debugger.print ("order error:"+result+" id:"+orderID);
			// Replies for other orders skip the popup and leave the waiting indicator as it is.
			if(orderID==GameData.singleTon().rechargeData.NewOrderID){
			      string message=json.getStr("message");
				PopViewManager.showWaiting(false);
				PopViewManager.showError(true ,message, false, false);
			}
		}else{
			RequestRecharge.RequestRechargeList();
		}

		GameData.singleTon ().callEvent (tCmd);
	}	
}
