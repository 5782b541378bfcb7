/*
 * Applies a skill update from the "updateSkills" array to the player's skills.
 * parseUpdateSkillData builds one UpdateSkill per entry, and handleJson applies each in order. It
 * then clears the skill refresh flag, refreshes notification signs if a top manager exists, and
 * raises the skill data event.
 */
using System.Collections.Generic;

public class UpdateSkillDataHandler : BaseHandler {

	public UpdateSkillDataHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon().updateSkillData = parseUpdateSkillData (json);
		foreach (UpdateSkill updateSkill in GameData.singleTon().updateSkillData.updateSkills) {
			// State 0 adds or updates the parsed skill and -1 deletes by the pkid read in
			// parseUpdateSkill. Any other state is skipped.
			if (updateSkill.updateCommand == 0) {
				Debugger.print ("Update Skill !!!!!!!"+updateSkill.playerSkillIndex);
				PlayerSkillData.updatePlayerSkill (ref GameData.singleTon().playerSkillData, updateSkill.playerSkill);
			}else if (updateSkill.updateCommand == -1) {
				Debugger.print ("delete Skill !!!!!!!"+updateSkill.playerSkillIndex);
				PlayerSkillData.deletePlayerSkillOfIndex (ref GameData.singleTon().playerSkillData, updateSkill.playerSkillIndex);
			}
		}
		
		// Clears the flag that UpdateStateDataHandler.parseUpdateStateData set to true for state
		// 2.
		GameData.singleTon().updateStateData.updateStateDic[CommandName.playerSkillData] = false;
		
		
		if(GameData.singleTon().currentTopMgr != null){
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}

		// Raised under CommandName.playerSkillData rather than the incoming tCmd.
		GameData.singleTon ().callEvent (CommandName.playerSkillData);
	}
	
	public static UpdateSkill parseUpdateSkill(JSONObject pJson) {
		UpdateSkill updateSkill = new UpdateSkill ();
		updateSkill.updateCommand = pJson.getInt ("updateState");
		if (updateSkill.updateCommand == 0) {
			updateSkill.playerSkill = PlayerDataParser.parsePlayerSkill (pJson);
		}else if(updateSkill.updateCommand == -1){
			updateSkill.playerSkillIndex = pJson.getLong("pkid");
		}
		
		return updateSkill;
	}
	
	public static UpdateSkillData parseUpdateSkillData(JSONObject pJson) {
		UpdateSkillData updateSkillData = new UpdateSkillData ();
		updateSkillData.updateSkills = new List<UpdateSkill> ();
		
		JSONObject objList = pJson.GetField ("updateSkills", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateSkillData.updateSkills.Add (parseUpdateSkill (obj)); 				
		}
		
		return updateSkillData;
	}
}
