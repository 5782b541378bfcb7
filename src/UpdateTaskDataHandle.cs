/*
 * Replaces the player's task data as a whole from the reply rather than applying changes entry by
 * entry. It then clears the task refresh flag, refreshes the top and activity notification signs,
 * and raises the task data event.
 */
using System.Collections.Generic;

public class UpdateTaskDataHandle : BaseHandler {

	public UpdateTaskDataHandle() : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon().updateTaskData = parseUpdateTaskData (json);

		GameData.singleTon().playerTaskData = PlayerDataParser.parsePlayerTaskData (json);
		
		GameData.singleTon ().updateStateData.updateStateDic[CommandName.playerTaskData] = false;
		
		if(GameData.singleTon().currentTopMgr != null){
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		if(GameData.singleTon().currentActivityMgr != null){
			GameData.singleTon().currentActivityMgr.showNotificationSigns();
		}
		
		GameData.singleTon ().callEvent (CommandName.playerTaskData);
	}
	
	/// <summary>
	/// Reads nothing from pJson, so the returned updateIDs list is always empty.
	/// </summary>
	public static UpdateTaskData parseUpdateTaskData (JSONObject pJson){
		UpdateTaskData updateTask = new UpdateTaskData ();
		updateTask.updateIDs = new List<int> ();
		return updateTask;

	}
}
