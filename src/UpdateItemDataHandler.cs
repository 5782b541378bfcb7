/*
 * Applies an inventory update read from the "updatePackage" array. Each entry is parsed into an
 * UpdateItem, then added to, updated in or deleted from the player's item data. After that the
 * item refresh flag is cleared, notification signs are refreshed and the item data event is
 * raised.
 */
using System.Collections.Generic;

public class UpdateItemDataHandler : BaseHandler {

	public UpdateItemDataHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon().updateItemData = parseUpdateItemData (json);
		foreach (UpdateItem tUI in GameData.singleTon().updateItemData.updateItems) {
			// State 0 means a full item record to add or update, and -1 a pkid to delete. Other
			// states are ignored.
			if (tUI.updateCommand == 0) {
                PlayerItemData.updatePlayerItem (ref GameData.singleTon().playerItemData, tUI.playerItem);
			}else if (tUI.updateCommand == -1) {                
				PlayerItemData.deletePlayerItemOfIndex(ref GameData.singleTon().playerItemData, tUI.playerItemIndex);
			}
		}
		// Reset only after all entries are applied. It answers the true flag that
		// parseUpdateStateData set for state 6.
		GameData.singleTon().updateStateData.updateStateDic[CommandName.playerItemData] = false;
		
		
		if(GameData.singleTon().currentTopMgr != null){
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}

		GameData.singleTon().callEvent (CommandName.playerItemData);
	}

	public static UpdateItem parseUpdateItem(JSONObject pJson) {
		UpdateItem updateItem = new UpdateItem ();
		updateItem.updateCommand = pJson.getInt ("updateState");
		if (updateItem.updateCommand == 0) {
			updateItem.playerItem = PlayerDataParser.parsePlayerItem (pJson);
		}else if(updateItem.updateCommand == -1){
			updateItem.playerItemIndex = pJson.getLong("pkid");

		}
				
		return updateItem;
	}
	public static UpdateItemData parseUpdateItemData(JSONObject pJson) {
		UpdateItemData updateItemData = new UpdateItemData ();
		updateItemData.updateItems = new List<UpdateItem> ();
		
		JSONObject objList = pJson.GetField ("updatePackage", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateItemData.updateItems.Add (parseUpdateItem (obj)); 				
		}

		return updateItemData;
	}
}
