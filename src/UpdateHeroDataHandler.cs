/*
 * Applies a hero update from the "updateHeros" array to the player's hero list. parseUpdateHero
 * parses each entry, and handleJson adds or updates, or deletes, it. After that the hero refresh
 * flag is cleared, notification signs are redrawn when a top manager exists, and the hero data
 * event fires.
 */
using System.Collections.Generic;

public class UpdateHeroDataHandler : BaseHandler {

	public UpdateHeroDataHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon().updateHeroData = parseUpdateHeroData (json);
		foreach (UpdateHero tUH in GameData.singleTon().updateHeroData.updateHeros) {
			if (tUH.updateCommand == 0) {
				PlayerHeroData.updatePlayerHero (ref GameData.singleTon().playerHeroData, tUH.playerHero);
			}else if (tUH.updateCommand == -1) {
				PlayerHeroData.deletePlayerHeroOfIndex (ref GameData.singleTon().playerHeroData, tUH.playerHeroIndex );
			}
		}

		// Clears the flag that parseUpdateStateData set for heroes.
		GameData.singleTon().updateStateData.updateStateDic[CommandName.playerHeroData] = false;
		
		if(GameData.singleTon().currentTopMgr != null){
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}

		// The event fires under CommandName.playerHeroData, not tCmd.
		GameData.singleTon().callEvent (CommandName.playerHeroData);
	}
	
	
	
	public static UpdateHero parseUpdateHero(JSONObject pJson) {
		UpdateHero updateHero = new UpdateHero ();
		updateHero.updateCommand = pJson.getInt ("updateState");
		// State 0 carries a full hero record and state -1 carries only its pkid. Any other state
		// leaves both fields unset.
		if(updateHero.updateCommand == 0){
			updateHero.playerHero= PlayerDataParser.parsePlayerHero (pJson);
		}else if(updateHero.updateCommand == -1){
			updateHero.playerHeroIndex = pJson.getLong("pkid");
			Debugger.print ("nibbbb:: " + updateHero.playerHeroIndex + "monnn :: "+ pJson.getLong("pkid"));
		}
			
		return updateHero;
	}
	
	public static UpdateHeroData parseUpdateHeroData(JSONObject pJson) {
		UpdateHeroData updateHeroData = new UpdateHeroData ();
		updateHeroData.updateHeros = new List<UpdateHero> ();
		
		JSONObject objList = pJson.GetField ("updateHeros", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateHeroData.updateHeros.Add (parseUpdateHero (obj)); 				
		}
		
		return updateHeroData;
	}
}
