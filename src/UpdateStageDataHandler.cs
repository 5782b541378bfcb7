/*
 * Applies stage progress updates from the "updateProgressList" array to the player's stage data,
 * then clears the stage refresh flag and raises the stage data event. It only adds or updates:
 * there is no delete path and no notification sign refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateStageDataHandler : BaseHandler {

	public UpdateStageDataHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		// Logs the command and the raw payload at error level on every call.
		Debug.LogError ("UpdateStageDataHandlertCmd" + tCmd + "tJsonData" + tJsonData);
		GameData.singleTon().updateStageData = parseUpdateStageData (json);
		foreach (UpdateStage tUS in GameData.singleTon().updateStageData.updateStages) {
			// Entries with any updateState other than 0 carry no stage record and are skipped.
			if (tUS.updateCommand == 0) {
				PlayerStageData.updatePlayerStage (ref GameData.singleTon().playerStageData, tUS.playerStage);
			}
		}
		GameData.singleTon().updateStateData.updateStateDic[CommandName.playerStageData] = false;
		
		GameData.singleTon ().callEvent (CommandName.playerStageData);
	}
	
	
	
	public static UpdateStage parseUpdateStage(JSONObject pJson) {
		UpdateStage updateStage = new UpdateStage ();
		updateStage.updateCommand = pJson.getInt ("updateState");
		if (updateStage.updateCommand == 0) {
			updateStage.playerStage = PlayerDataParser.parsePlayerStage (pJson);
		}
		
		return updateStage;
	}
	
	public static UpdateStageData parseUpdateStageData(JSONObject pJson) {
		UpdateStageData updateStageData = new UpdateStageData ();
		updateStageData.updateStages = new List<UpdateStage> ();
		
		JSONObject objList = pJson.GetField ("updateProgressList", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateStageData.updateStages.Add (parseUpdateStage (obj)); 				
		}
		
		return updateStageData;
	}
}
