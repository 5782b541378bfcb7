/*
 * Handles the server's list of data categories that need a refresh. parseUpdateStateData turns
 * each numeric state into a command id and marks it true in updateStateDic. handleJson stores the
 * result and requests fresh data for each command, and the per-category update handlers later
 * clear those flags.
 */
using System.Collections.Generic;

public class UpdateStateDataHandler : BaseHandler {

	public UpdateStateDataHandler () : base () {
	}

	public override void handleJson (int tCmd , string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);

		// Replaces the stored UpdateStateData, so GameData no longer reads the flags held by the
		// previous object.
		GameData.singleTon().updateStateData= parseUpdateStateData (json);

		foreach (int tState in GameData.singleTon().updateStateData.updateStates) {
			int tCommand = 0;
			// This switch mirrors the one in parseUpdateStateData, and both must map states the
			// same way. A state with no case leaves tCommand at 0, which is still requested.
			switch(tState){
			case 0:tCommand = CommandName.playerData;break;
			case 1:tCommand = CommandName.playerEquipmentData;break;
			case 2:tCommand = CommandName.playerSkillData;break;
			case 3:tCommand = CommandName.playerPieceData;break;
			case 4:tCommand = CommandName.playerHeroData;break;
			case 5:tCommand = CommandName.playerHeroSoulData;break;
			case 6:tCommand = CommandName.playerItemData;break;
			case 7:tCommand = CommandName.arrangeData;break;
			case 8:tCommand = CommandName.playerStageData;break;
					case 22:tCommand = CommandName.playerTaskData;break;
		   }
			PlayerDataRequester.requestPlayerDataByCommand(tCommand);
		}

		GameData.singleTon().callEvent (tCmd);
	}


	public static UpdateStateData parseUpdateStateData(JSONObject pJson) {
		UpdateStateData updateStateData = new UpdateStateData ();
		updateStateData.updateStates = new List<int> ();

		JSONObject objList = pJson.GetField ("updateList", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateStateData.updateStates.Add (obj.getInt()); 				
		}
		foreach (int tUpdateState in updateStateData.updateStates) {
			int tCommand = 0;
			switch(tUpdateState){
					case 0:tCommand = CommandName.playerData;break;
					case 1:tCommand = CommandName.playerEquipmentData;break;
					case 2:tCommand = CommandName.playerSkillData;break;
					case 3:tCommand = CommandName.playerPieceData;break;
					case 4:tCommand = CommandName.playerHeroData;break;
					case 5:tCommand = CommandName.playerHeroSoulData;break;
					case 6:tCommand = CommandName.playerItemData;break;
					case 7:tCommand = CommandName.arrangeData;break;
			case 8:tCommand = CommandName.playerStageData;break;
					case 22:tCommand = CommandName.playerTaskData;break;
			}
			Debugger.print("set cmd : " + tCommand +" true");
			// For example, updateList [1, 4] marks the equipment and hero data commands true, and
			// handleJson then sends two requests.
			updateStateData.updateStateDic[tCommand] = true;
		}

		return updateStateData;
	}
}
