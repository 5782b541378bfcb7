/*
 * Turns a tip message reply into a title, a body and a list of item groups, stores the result in
 * shared game data, and raises the command's event. The groups are ItemsMax values, the same type
 * that Tabscr.Setdata displays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipMessageCheckData {
	 public string StrTip;
		public string StrMsg;
	public List<ItemsMax> ItemlistMax;
	
}
public class TipMessagevHandler : BaseHandler {
	

	public TipMessagevHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon ().tipmessageCheckData  = parseActivityCaravanCheckData (json);

		GameData.singleTon ().callEvent (tCmd);
	}
	/// <summary>
	/// Reads the group array under pkey, which defaults to "subcontents". Each element becomes one
	/// ItemsMax that holds its "subcontent" text and the items in its "items" array.
	/// </summary>
	public static TipMessageCheckData parseActivityCaravanCheckData (JSONObject pJson,string pkey="subcontents"){
		TipMessageCheckData activityCaravanCheckData = new TipMessageCheckData ();
	    Debug.LogWarning(" pJsonList:"+pJson.print());
		activityCaravanCheckData.StrTip = pJson.getStr ("title");
		activityCaravanCheckData.StrMsg = pJson.getStr ("content");

		activityCaravanCheckData.ItemlistMax = new List<ItemsMax> ();	
		JSONObject objList=pJson.GetField(pkey,JSONObject.Type.NULL);
		Debug.LogWarning("ObjList:"+objList);
		// When GetField yields null, the group list stays empty. A group with no items gets an
		// empty Itemlist.
		if(objList!=null){
			foreach(JSONObject obj in objList.list){
				ItemsMax items;
				items=new ItemsMax();
				items.Itemlist=new List<Items>();
				items.Msg=obj.getStr("subcontent");
				JSONObject objLists=obj.GetField("items",JSONObject.Type.NULL);
				Debug.LogWarning("ObjLists:"+objLists);				
				if(objLists!=null)
				foreach(JSONObject __obj in objLists.list){
					Items item;
					item=new Items();
					item.Item_id=__obj.getStr("itemId");
					item.ItemType=__obj.getInt("itemtype");
					item.Item_num=__obj.getStr("count");
					items.Itemlist.Add(item);
					
				}
				Debug.LogWarning("itemsList:"+items.Itemlist.Count);					
				activityCaravanCheckData.ItemlistMax.Add(items);
				
			}
		}
		Debug.LogWarning("MaxList:"+activityCaravanCheckData.ItemlistMax.Count);
		return activityCaravanCheckData;
		}
}
