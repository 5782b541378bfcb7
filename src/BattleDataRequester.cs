/*
 * Sends battle-start requests to the server as JSON commands through GameData's sender. Each
 * request first clears the stored battle rewards so that results from an earlier fight are not
 * shown. The stage and arena requests first check a player resource. When the check fails they
 * hide the waiting indicator, open a purchase prompt, and return without sending.
 */
using UnityEngine;

public class BattleDataRequester
{
    /// <summary>
    /// Sends the stage battle request only when the player has orders left and the stage's
    /// challenge count is not full; each failed check stops the method before any state changes.
    /// </summary>
    public static void requestBattleStageData(int pStageID)
    {
        // Zero or negative orders block the request; the waiting view is hidden first because
        // callers may already be showing it.
        if (GameData.singleTon().playerData.currentOrder <= 0)
        {
            PopViewManager.showWaiting(false);
            PopViewManager.ShowFastBuyOrderTipView(true);
            return;
        }

        // A full stage opens the extra-challenge purchase prompt for pStageID and also returns
        // before anything is sent.
        if (PlayerStageData.isStageFull(pStageID))
        {
            PopViewManager.showWaiting(false);
            PopViewManager.showBuyStageChallengeTipView(pStageID, true);
            return;
        }

        // Records whether the stage from StagePrototype.getCurStageId() is already passed; this
        // reads that ID, not pStageID, and runs before the request goes out.
        GameData.singleTon().isCurStagePassed = PlayerStageData.isStagePassed(StagePrototype.getCurStageId());

        //清空战斗奖励
        GameData.singleTon().battleRewards.Clear();

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.battleStageData);
        json.AddField("counterpartId", pStageID);

        Debug.LogError("requestBattleStageData  " + json.print());

        // "counterpartId" carries the stage ID; the reply is handled elsewhere.
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// Arena battles require energy above zero; otherwise the energy purchase prompt opens and
    /// nothing is sent or cleared.
    /// </summary>
    public static void requestBattleArenaData(long pTargetPlayerID)
    {
        if (GameData.singleTon().playerData.currentEnergy <= 0)
        {
            PopViewManager.showWaiting(false);
            PopViewManager.ShowFastBuyEnergyTipView(true);
            return;
        }

        //清空战斗奖励
        GameData.singleTon().battleRewards.Clear();

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.battleArenaData);
        json.AddField("targetId", pTargetPlayerID);
        GameData.singleTon().sendJSON(json);
    }

	/// <summary>
	/// Sends the NPC fight for a piece ID without any resource check.
	/// </summary>
	public static void requestBattleNPCData(int pPieceID) {

		//清空战斗奖励
		GameData.singleTon().battleRewards.Clear();

		JSONObject json = new JSONObject();
		json.AddField("cmd", CommandName.battleNPCData);
		json.AddField("debrisId", pPieceID);		

		GameData.singleTon().sendJSON(json);
	}

	/// <summary>
	/// Sends a fight against another player for a piece; "debrisId" and "tarId" carry the piece and
	/// target.
	/// </summary>
	public static void requestBattlePlayerData(int pPieceID, long pTargetPlayerID) {

		//清空战斗奖励
		GameData.singleTon().battleRewards.Clear();

		JSONObject json = new JSONObject();
		json.AddField("cmd", CommandName.battlePlayerData);
		json.AddField("debrisId", pPieceID);
		json.AddField("tarId", pTargetPlayerID);		

		GameData.singleTon().sendJSON(json);
	}

    /// <summary>
    /// pMode is sent unchanged as "attrMode"; no check is made before sending.
    /// </summary>
    public static void requestBattleFightThroughData(int pMode)
    {
        //清空战斗奖励
        GameData.singleTon().battleRewards.Clear();

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.battleFightThroughData);
        json.AddField("attrMode", pMode);
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// The boss battle request carries only the command name.
    /// </summary>
    public static void requestBattleBossData()
    {
        //清空战斗奖励
        GameData.singleTon().battleRewards.Clear();

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.battleBossData);
        GameData.singleTon().sendJSON(json);
    }
}
