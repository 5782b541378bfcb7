/*
 * Builds and sends boss-event requests. Each method puts a command name, plus any ID argument,
 * into a new JSONObject and hands it to GameData's sender. Replies are handled elsewhere; these
 * methods have no checks and change no local state.
 */
using UnityEngine;

public class BossDataRequester
{
    public static void requestBossCheckData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossCheckData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestBossRecentRankRecordData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossRecentRankRecordData);
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// pRankID is sent as "pkid", the same key the ranking parser reads back.
    /// </summary>
    public static void requestBossPlayerRankData(long pRankID)
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossPlayerRankData);
        json.AddField("pkid", pRankID);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestBossTokenShopData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossTokenShopData);
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// Uses the same "beastItemId" key that the detail parser reads from the reply.
    /// </summary>
    public static void requestBossTokenGoodsDetailData(int pGoodsID)
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossTokenGoodsDetailData);
        json.AddField("beastItemId", pGoodsID);
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// The purchase request sends only the goods ID; no local price or token check is made.
    /// </summary>
    public static void requestBossBuyTokenGoodsData(int pGoodsID)
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossBuyTokenGoodsData);
        json.AddField("beastItemId", pGoodsID);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestBossFightDetailData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossFightDetailData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestBossRTPlayerRankData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossRTPlayerRankData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestBossInspireData()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.bossInspireData);
        GameData.singleTon().sendJSON(json);
    }
}
