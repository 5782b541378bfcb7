/*
 * Applies an equipment update from the server to the player's equipment list.
 * parseUpdateEquipmentData reads each entry of "updateEquips" through parseUpdateEquipment.
 * handleJson then adds or updates, or deletes, each entry, clears the refresh flag for equipment,
 * refreshes notification signs and raises the equipment data event.
 */
using System.Collections.Generic;

public class UpdateEquipmentDataHandler : BaseHandler {

	public UpdateEquipmentDataHandler () : base () {
	}

	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
	
		GameData.singleTon().updateEquipmentData = parseUpdateEquipmentData (json);
		foreach (UpdateEquipment tUE in GameData.singleTon().updateEquipmentData.updateEquipments) {
			// State 0 adds or updates the parsed record and -1 deletes by pkid. Any other value is
			// skipped.
			if (tUE.updateCommand == 0) {
				PlayerEquipmentData.updatePlayerEquipment (ref GameData.singleTon().playerEquipmentData, tUE.playerEquipment);
			}else if (tUE.updateCommand == -1) {
				PlayerEquipmentData.deletePlayerEquipmentOfIndex(ref GameData.singleTon().playerEquipmentData, tUE.playerEquipmentIndex);
			}
		}
		// UpdateStateDataHandler.parseUpdateStateData sets this flag to true when the server lists
		// equipment as needing a refresh.
		GameData.singleTon().updateStateData.updateStateDic[CommandName.playerEquipmentData] = false;
		
		if(GameData.singleTon().currentTopMgr != null){
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}

		// The event is raised under the equipment data command rather than tCmd, so listeners of
		// that command see the change.
		GameData.singleTon().callEvent (CommandName.playerEquipmentData);
	}

	public static UpdateEquipment parseUpdateEquipment(JSONObject pJson) {
		UpdateEquipment updateEquipment = new UpdateEquipment ();
		updateEquipment.updateCommand = pJson.getInt ("updateState");
		if (updateEquipment.updateCommand == 0) {
			updateEquipment.playerEquipment = PlayerDataParser.parsePlayerEquipment (pJson);
		}else if(updateEquipment.updateCommand == -1){
			updateEquipment.playerEquipmentIndex = pJson.getLong("pkid");
		}
		
		return updateEquipment;
	}

	public static UpdateEquipmentData parseUpdateEquipmentData(JSONObject pJson) {
		UpdateEquipmentData updateEquipmentData = new UpdateEquipmentData ();
		updateEquipmentData.updateEquipments = new List<UpdateEquipment> ();
		JSONObject objList = pJson.GetField ("updateEquips", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateEquipmentData.updateEquipments.Add (parseUpdateEquipment (obj)); 				
		}
		return updateEquipmentData;
	}
}
