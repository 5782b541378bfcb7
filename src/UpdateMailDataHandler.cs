/*
 * Applies a mail update from the "updateMails" array to the player's mailbox, then sets the unread
 * count to zero, refreshes notification signs and raises the mail data event. Unlike the other
 * update handlers, it changes no refresh flag in updateStateDic.
 */
using System.Collections.Generic;

public class UpdateMailDataHandler : BaseHandler {

	public UpdateMailDataHandler () : base () {
	}
	
	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		
		GameData.singleTon().updateMailData = parseUpdateMailData (json);
		foreach (UpdateMail updateMail in GameData.singleTon().updateMailData.updateMails) {
			// State 0 adds or updates the parsed mail, and -1 deletes the mail whose id was read.
			// Other states change nothing.
			if (updateMail.updateCommand == 0) {
				Debugger.print ("Update Mail !!!!!!!"+updateMail.mailIndex);
				PlayerMailData.updatePlayerMail (ref GameData.singleTon().playerMailData, updateMail.playerMail);
			}else if (updateMail.updateCommand == -1) {
				Debugger.print ("delete Mail !!!!!!!"+updateMail.mailIndex);
				PlayerMailData.deletePlayerMailOfIndex (ref GameData.singleTon ().playerMailData, updateMail.mailIndex);
			}
		}

		// Set to 0 after every mail update, whichever mails arrived.
		GameData.singleTon ().mailNotifyData.unReadCount = 0;

		if (GameData.singleTon ().currentTopMgr != null) {
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}
		Debugger.print ("call event mail!::: " + CommandName.playerMailData);
		GameData.singleTon ().callEvent (CommandName.playerMailData);
	}

	public static UpdateMail parseUpdateMail(JSONObject pJson) {
		UpdateMail updateMail = new UpdateMail ();
		updateMail.updateCommand = pJson.getInt ("updateState");
		if (updateMail.updateCommand == 0) {
			updateMail.playerMail = PlayerDataParser.parsePlayerMail (pJson);
		}else if (updateMail.updateCommand == -1) {
			// Deletions are keyed by "mailId", not by the "pkid" field that the other update
			// parsers use.
			updateMail.mailIndex = pJson.getLong("mailId");
		}
		
		return updateMail;
	}
	
	public static UpdateMailData parseUpdateMailData(JSONObject pJson) {
		UpdateMailData updateMailData = new UpdateMailData ();
		updateMailData.updateMails = new List<UpdateMail> ();
		
		JSONObject objList = pJson.GetField ("updateMails", JSONObject.Type.NULL);	
		foreach (JSONObject obj in objList.list) {				
			updateMailData.updateMails.Add (parseUpdateMail (obj)); 				
		}
		
		return updateMailData;
	}
}
