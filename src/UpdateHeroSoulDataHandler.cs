/*
 * Applies a hero soul update from the "updateSouls" array to the player's soul list. It follows
 * the same sequence as the other update handlers: parse, add-or-update or delete, clear the flag,
 * refresh signs, raise the event.
 */
using System.Collections.Generic;

public class UpdateHeroSoulDataHandler : BaseHandler {

	public UpdateHeroSoulDataHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon().updateHeroSoulData = parseUpdateHeroSoulData (json);
		foreach (UpdateHeroSoul tUHS in GameData.singleTon().updateHeroSoulData.updateHeroSouls) {
			// State 0 adds or updates the parsed soul record, and -1 deletes the soul whose pkid
			// parseUpdateHeroSoul read. Other states change nothing.
			if (tUHS.updateCommand == 0) {
				PlayerHeroSoulData.updatePlayerHeroSoul (ref GameData.singleTon().playerHeroSoulData, tUHS.playerHeroSoul);
			}else if (tUHS.updateCommand == -1) {
				PlayerHeroSoulData.deletePlayerHeroSoulOfIndex (ref GameData.singleTon().playerHeroSoulData, tUHS.playerHeroSoulIndex );
			}
		}
		
		// Marks hero soul data as refreshed. UpdateStateDataHandler set this flag to true when it
		// received state 5.
		GameData.singleTon().updateStateData.updateStateDic[CommandName.playerHeroSoulData] = false;
		
		// The sign refresh is skipped when no top manager is active.
		if(GameData.singleTon().currentTopMgr != null){
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		
		// The event uses the soul data command, so it fires under that id even when tCmd differs.
		GameData.singleTon().callEvent (CommandName.playerHeroSoulData);
	}
	
	
	
	public static UpdateHeroSoul parseUpdateHeroSoul(JSONObject pJson) {
		UpdateHeroSoul updateHeroSoul = new UpdateHeroSoul ();
		updateHeroSoul.updateCommand = pJson.getInt ("updateState");
		if(updateHeroSoul.updateCommand == 0){
			updateHeroSoul.playerHeroSoul = PlayerDataParser.parsePlayerHeroSoul (pJson);
		}else if(updateHeroSoul.updateCommand == -1){
			updateHeroSoul.playerHeroSoulIndex = pJson.getLong("pkid");
			Debugger.print ("hero soul nibbbb:: " + updateHeroSoul.playerHeroSoulIndex + "monnn :: "+ pJson.getLong("pkid"));
		}
		
		return updateHeroSoul;
	}
	
	public static UpdateHeroSoulData parseUpdateHeroSoulData(JSONObject pJson) {
		UpdateHeroSoulData updateHeroSoulData = new UpdateHeroSoulData ();
		updateHeroSoulData.updateHeroSouls = new List<UpdateHeroSoul> ();
		
		JSONObject objList = pJson.GetField ("updateSouls", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {
			Debugger.print ("updateHeroSoulll!!!!!");
			updateHeroSoulData.updateHeroSouls.Add (parseUpdateHeroSoul (obj)); 				
		}
		
		return updateHeroSoulData;
	}
}
