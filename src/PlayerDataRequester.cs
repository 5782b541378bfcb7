/// <summary>
/// Decides, for each player data command, whether to ask the server for a full copy, ask
/// UpdateDataRequester for an incremental update, or just raise the local event so listeners read
/// the data already cached. Before login, every command goes out as a plain request carrying only
/// "cmd". After login, the choice depends on the command and on the update flags in GameData's
/// updateStateData.
/// </summary>
public class PlayerDataRequester
{
	public PlayerDataRequester ()
	{
	}
	
	public static void requestPlayerDataByCommand(int pCmd)
	{
		// Maps each player command to its update command; some map to themselves. Any command not
		// listed leaves updateCmd at 0, and updateCmd is only used in the update branch.
		int updateCmd = 0;
		
		if(pCmd == CommandName.playerData)
		{
			updateCmd = CommandName.playerData;
		}
		else if(pCmd == CommandName.playerContributionData)
		{
			updateCmd = CommandName.playerContributionData;
		}
		else if(pCmd == CommandName.playerMantraData)
		{
			updateCmd = CommandName.playerMantraData;
		}
		else if(pCmd == CommandName.playerPieceData)
		{
			updateCmd = CommandName.playerPieceData;
		}
		else if(pCmd == CommandName.playerGloryData)
		{
			updateCmd = CommandName.playerGloryData;
		}
		else if(pCmd == CommandName.playerStageData)
		{
			updateCmd = CommandName.updateStageData;
		}
		else if(pCmd == CommandName.playerHeroData)
		{
			updateCmd = CommandName.updateHeroData;
		}
		else if(pCmd == CommandName.playerHeroSoulData)
		{
			updateCmd = CommandName.updateHeroSoulData;
		}
		else if(pCmd == CommandName.playerEquipmentData)
		{
			updateCmd = CommandName.updateEquipmentData;
		}
		else if(pCmd == CommandName.playerSkillData)
		{
			updateCmd = CommandName.updateSkillData;
		}
		else if(pCmd == CommandName.playerItemData)
		{
			updateCmd = CommandName.updateItemData;
		}
		else if(pCmd == CommandName.playerTaskData)
		{
			updateCmd = CommandName.updateTaskData;
		}
		else if(pCmd == CommandName.arrangeData)
		{
			updateCmd = CommandName.updateArrangeHeroData;
		}

		if(!GameData.singleTon().hasLogined)
		{
			JSONObject json = new JSONObject();
			
			json.AddField("cmd", pCmd);
			
			GameData.singleTon().sendJSON(json);
			
			Debugger.print("first login,send new request!!!" + pCmd);
		}
		else if(pCmd == CommandName.playerData
		   || pCmd == CommandName.playerContributionData
		   || pCmd == CommandName.playerMantraData
		   || pCmd == CommandName.playerPieceData
		   || pCmd == CommandName.playerGloryData
		   || pCmd == CommandName.giftGoodsData)
		{
			// After login, these commands have no update flag, so they always fetch a full copy
			// from the server.
			Debugger.print("there's no update state,send new request!!!" + pCmd);
			JSONObject json = new JSONObject();
			json.AddField("cmd", pCmd);
			
		GameData.singleTon().sendJSON(json);
		}
		else if(GameData.singleTon().updateStateData != null && 
				GameData.singleTon().updateStateData.updateStateDic[pCmd])
		{
			// Reached only when updateStateData exists and its flag for pCmd is set. The request
			// uses the mapped command, so playerHeroData becomes updateHeroData.
			Debugger.print("has update,request update!!" + updateCmd);
			
			UpdateDataRequester.requestUpdateDataByCommand(updateCmd);
		}
		else
		{
			Debugger.print("has no update !!!!!!!" + pCmd);

			// With no pending change, raising the event lets listeners use the data already held
			// in GameData.
			GameData.singleTon().callEvent(pCmd);
		}
	}

	/// <summary>
	/// Mail takes one of three paths: with no cached mail, a full request is sent; a non-zero
	/// unread count asks for an update; otherwise the mail event fires on the cached data.
	/// </summary>
	public static void requestPlayerMailData()
	{
		if(GameData.singleTon().playerMailData == null)
		{
			JSONObject json = new JSONObject();
			
			json.AddField("cmd", CommandName.playerMailData);
			
			GameData.singleTon().sendJSON(json);
		}
		else if(GameData.singleTon().mailNotifyData  != null &&
			GameData.singleTon().mailNotifyData.unReadCount != 0)
		{
			UpdateDataRequester.requestUpdateDataByCommand(CommandName.updateMailData);
		}
		else
		{
			GameData.singleTon().callEvent(CommandName.playerMailData);
		}
	}
}
