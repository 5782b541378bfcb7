/*
 * Turns boss-event JSON replies into model objects: activity status, rank history, ranking pages,
 * token shop items, fight state and live damage ranks. Nested objects are parsed by smaller
 * helpers that read keys with JSONObject getters. Two list parsers keep their output sorted by
 * inserting each element at its place as it arrives. The fight-state parser reads the local
 * player's ID from GameData to drop that player's own entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossDataParser
{
    public static BossCheckData parseBossCheckData(JSONObject pJson)
    {
        BossCheckData bossCheckData = new BossCheckData();
        // Only 1 means active; any other value takes the inactive branch.
        bossCheckData.isActive = (pJson.getInt("activityState") == 1);

        // The two branches fill disjoint fields, so the fields of the other state keep their
        // defaults of zero or null.
        if (!bossCheckData.isActive)
        {
            bossCheckData.nextTimeLeft = pJson.getLong("leftOpenTime");
            bossCheckData.lastKillerName = pJson.getStr("killerName");
            bossCheckData.lastKillerWinToken = pJson.getInt("killerTokenCount");
        }
        else
        {
            bossCheckData.bossModelID = pJson.getInt("modeId");
            bossCheckData.bossName = pJson.getStr("bossName");
            bossCheckData.thisEndTime = pJson.getLong("leftEndTime");
        }

        return bossCheckData;
    }

    /// <summary>
    /// Reads rank-record IDs and keeps them in ascending order through insertion. For each incoming
    /// ID it counts how many leading list entries are smaller, then inserts it there.
    /// </summary>
    public static BossRecentRankRecordData parseBossRecentRankRecordData(JSONObject pJson)
    {
        BossRecentRankRecordData bossRecentRankRecordData = new BossRecentRankRecordData();

        JSONObject recentRankIDs = pJson.GetField("latestPkids");
        bossRecentRankRecordData.recentRankIDs = new List<long>();
        foreach (JSONObject recentRankIDJson in recentRankIDs.list)
        {
            long recentRankID = recentRankIDJson.getLong();
            // index counts the run of entries smaller than the new ID. Example: list [3, 7] and
            // new ID 5 gives index 1, so the list becomes [3, 5, 7].
            int index = 0;
            for (int i = 0; i < bossRecentRankRecordData.recentRankIDs.Count; i++)
            {
                if (recentRankID > bossRecentRankRecordData.recentRankIDs[i])
                {
                    index++;
                }
                else
                {
                    // Stops at the first entry that is not smaller, so an equal ID is placed
                    // before the existing one.
                    break;
                }
            }

            // An index equal to the count means the new ID is larger than every entry; for example
            // 9 into [3, 5, 7] gives index 3, so it is appended.
            if (index >= bossRecentRankRecordData.recentRankIDs.Count)
            {
                bossRecentRankRecordData.recentRankIDs.Add(recentRankID);
            }
            else
            {
                bossRecentRankRecordData.recentRankIDs.Insert(index, recentRankID);
            }
        }

        return bossRecentRankRecordData;
    }

    /// <summary>
    /// Reads one row of a boss ranking page.
    /// </summary>
    public static BossPlayerRankItem parseBossPlayerRankItem(JSONObject pJson)
    {
        BossPlayerRankItem bossPlayerRankItem = new BossPlayerRankItem();
        bossPlayerRankItem.rank = pJson.getInt("rank");
        bossPlayerRankItem.playerName = pJson.getStr("name");
        bossPlayerRankItem.damage = pJson.getLong("damage");
        bossPlayerRankItem.tokenCount = pJson.getInt("tokenCount");
        return bossPlayerRankItem;
    }

    /// <summary>
    /// Only "isKilled" == 1 fills the killer details; otherwise they stay at their defaults.
    /// </summary>
    public static BossKiller parseBossKiller(JSONObject pJson)
    {
        BossKiller killer = new BossKiller();
        killer.hasKiller = (pJson.getInt("isKilled") == 1);

        if (killer.hasKiller)
        {
            killer.rank = pJson.getInt("rank");
            killer.playerName = pJson.getStr("name");
            killer.damage = pJson.getLong("damage");
            killer.tokenCount = pJson.getInt("tokenCount");
        }

        return killer;
    }

    /// <summary>
    /// Only "isJoin" == 1 fills the player's own rank, damage, tokens and contribution.
    /// </summary>
    public static MyGrade parseMyGrade(JSONObject pJson)
    {
        MyGrade myGrade = new MyGrade();
        myGrade.hasJoined = (pJson.getInt("isJoin") == 1);

        if (myGrade.hasJoined)
        {
            myGrade.myRank = pJson.getInt("rank");
            myGrade.myName = pJson.getStr("name");
            myGrade.myDamage = pJson.getLong("damage");
            myGrade.tokenCount = pJson.getInt("tokenCount");
            myGrade.contribution = pJson.getInt("jungongCount");
        }

        return myGrade;
    }

    /// <summary>
    /// Reads a ranking page: header totals, ranking rows kept in ascending rank order, then the
    /// killer and the local player's grade from nested objects.
    /// </summary>
    public static BossPlayerRankData parseBossPlayerRankData(JSONObject pJson)
    {
        BossPlayerRankData bossPlayerRankData = new BossPlayerRankData();
        bossPlayerRankData.rankID = pJson.getLong("pkid");
        bossPlayerRankData.rankName = pJson.getStr("rankDate");
        bossPlayerRankData.order = pJson.getInt("comingOrder");
        bossPlayerRankData.totalHP = pJson.getLong("totalHp");
        bossPlayerRankData.totalDamage = pJson.getLong("totalDamage");
        bossPlayerRankData.playerRanks = new List<BossPlayerRankItem>();

        JSONObject playerRanks = pJson.GetField("rankRecords");
        foreach (JSONObject playerRankJson in playerRanks.list)
        {
            BossPlayerRankItem item = parseBossPlayerRankItem(playerRankJson);

            // Counts every existing row with a smaller rank, with no early exit. Because the list
            // is kept sorted, this gives the same insertion point as stopping at the first row
            // that is not smaller.
            int index = 0;
            for (int i = 0; i < bossPlayerRankData.playerRanks.Count; i++)
            {
                // Example: ranks [1, 3] with a new rank of 2 gives index 1, so the list becomes
                // [1, 2, 3]. A row whose rank equals an existing one goes in front of it.
                if (item.rank > bossPlayerRankData.playerRanks[i].rank)
                {
                    index++;
                }
            }

            // An index equal to the count means a new largest rank, which is appended to the end.
            if (index >= bossPlayerRankData.playerRanks.Count)
            {
                bossPlayerRankData.playerRanks.Add(item);
            }
            else
            {
                bossPlayerRankData.playerRanks.Insert(index, item);
            }
        }

        // Both nested objects are parsed after the rows, each with its own conditional fields.
        bossPlayerRankData.killer = parseBossKiller(pJson.GetField("killerData"));
        bossPlayerRankData.myGrade = parseMyGrade(pJson.GetField("playerData"));

        return bossPlayerRankData;
    }

    /// <summary>
    /// Reads one token-shop entry; order is later used by BossTokenShopData.sort.
    /// </summary>
    public static BossTokenGoods parseBossTokenGoods(JSONObject pJson)
    {
        BossTokenGoods bossTokenGoods = new BossTokenGoods();
        bossTokenGoods.goodsID = pJson.getInt("beastItemId");
        bossTokenGoods.goodsName = pJson.getStr("beastItemName");
        bossTokenGoods.goodsInformation = pJson.getStr("beastItemTitle");
        bossTokenGoods.goodsDetail = pJson.getStr("beastItemDesc");
        bossTokenGoods.itemID = pJson.getInt("itemId");
        bossTokenGoods.itemRequiredLevel = pJson.getInt("itemLevel");
        bossTokenGoods.itemCount = pJson.getInt("itemCount");
        bossTokenGoods.price = pJson.getInt("tokenPrice");
        bossTokenGoods.order = pJson.getInt("order");
        return bossTokenGoods;
    }

    /// <summary>
    /// Keeps the goods in reply order; sorting by order is a separate step.
    /// </summary>
    public static BossTokenShopData parseBossTokenShopData(JSONObject pJson)
    {
        BossTokenShopData bossTokenShopData = new BossTokenShopData();
        bossTokenShopData.goods = new List<BossTokenGoods>();
        JSONObject goods = pJson.GetField("beastItemData");
        foreach (JSONObject goodsJson in goods.list)
        {
            bossTokenShopData.goods.Add(parseBossTokenGoods(goodsJson));
        }
        return bossTokenShopData;
    }

    /// <summary>
    /// Collects the item ID and each detail line of "itemInfo" as a bare string.
    /// </summary>
    public static BossTokenGoodsDetailData parseBossTokenGoodsDetailData(JSONObject pJson)
    {
        BossTokenGoodsDetailData bossTokenGoodsDetailData = new BossTokenGoodsDetailData();
        bossTokenGoodsDetailData.bossTokenGoodsID = pJson.getInt("beastItemId");
        bossTokenGoodsDetailData.detailMessages = new List<string>();
        JSONObject detailMessages = pJson.GetField("itemInfo");
        foreach (JSONObject detailMessageJson in detailMessages.list)
        {
            // Elements are plain strings, so the getter is called without a key.
            bossTokenGoodsDetailData.detailMessages.Add(detailMessageJson.getStr());
        }

        return bossTokenGoodsDetailData;
    }

    /// <summary>
    /// The reply's content is not read; an empty object is returned.
    /// </summary>
    public static BossBuyTokenGoodsData parseBossBuyTokenGoodsData(JSONObject pJson)
    {
        BossBuyTokenGoodsData bossBuyTokenGoodsData = new BossBuyTokenGoodsData();
        return bossBuyTokenGoodsData;
    }

    /// <summary>
    /// Reads the boss's current and total HP and the HP value from "furyHp".
    /// </summary>
    public static BossDetail parseBossDetail(JSONObject pJson)
    {
        BossDetail bossDetail = new BossDetail();
        bossDetail.modelID = pJson.getInt("modeId");
        bossDetail.bossName = pJson.getStr("bossName");
        bossDetail.bossLevel = pJson.getInt("bossLevel");
        bossDetail.currentHP = pJson.getLong("currentHp");
        bossDetail.totalHP = pJson.getLong("totalHp");
        bossDetail.angryHP = pJson.getLong("furyHp");
        return bossDetail;
    }

    /// <summary>
    /// Availability is true only when "ableInspire" is exactly 1.
    /// </summary>
    public static InspireDetail parseInspireDetail(JSONObject pJson)
    {
        InspireDetail inspireDetail = new InspireDetail();
        inspireDetail.effectPoint = pJson.getInt("effectPer");
        inspireDetail.goldCost = pJson.getInt("costGolden");
        inspireDetail.isAvailable = (pJson.getInt("ableInspire") == 1);
        return inspireDetail;
    }

    /// <summary>
    /// Reads revive effect, cost, remaining revive time and maximum revive time.
    /// </summary>
    public static RecoverDetail parseRecoverDetail(JSONObject pJson)
    {
        RecoverDetail recoverDetail = new RecoverDetail();
        recoverDetail.effectPoint = pJson.getInt("effectPer");
        recoverDetail.goldCost = pJson.getInt("costGolden");
        recoverDetail.recoverTime = pJson.getLong("reviveLeftTime");
        recoverDetail.maxRecoverTime = pJson.getLong("maxReviveTime");
        return recoverDetail;
    }

    public static PlayerFightDetail parsePlayerFightDetail(JSONObject pJson)
    {
        PlayerFightDetail playerFightDetail = new PlayerFightDetail();
        playerFightDetail.battleTime = pJson.getLong("time");
        playerFightDetail.playerID = pJson.getLong("playerId");
        playerFightDetail.playerName = pJson.getStr("nickname");
        playerFightDetail.damage = pJson.getLong("damage");
        return playerFightDetail;
    }

    /// <summary>
    /// Builds the fight screen state from three nested objects and a list of recent fights, then
    /// derives two things: whether the boss is alive, and which recent fights to show.
    /// </summary>
    public static BossFightDetailData parseBossFightDetailData(JSONObject pJson)
    {
        BossFightDetailData bossFightDetailData = new BossFightDetailData();
        bossFightDetailData.timeLeft = pJson.getLong("leftTime");
        bossFightDetailData.bossDetail = parseBossDetail(pJson.GetField("bossData")); ;
        bossFightDetailData.inspireDetail = parseInspireDetail(pJson.GetField("inspireData"));
        bossFightDetailData.recoverDetail = parseRecoverDetail(pJson.GetField("reviveData"));
        // Any current HP of zero or below counts as dead; the reply carries no separate alive
        // flag.
        bossFightDetailData.isBossAlive = (bossFightDetailData.bossDetail.currentHP > 0);

        bossFightDetailData.playerFightDetails = new List<PlayerFightDetail>();
        JSONObject playerFightDetails = pJson.GetField("latestBattleData");
        foreach (JSONObject playerFightJson in playerFightDetails.list)
        {
            PlayerFightDetail detail = parsePlayerFightDetail(playerFightJson);
            // Entries whose playerID equals the local player's ID are dropped, so the list shows
            // only other players' fights; this needs GameData's player data loaded first.
            if (detail.playerID != GameData.singleTon().playerData.playerID)
            {
                bossFightDetailData.playerFightDetails.Add(detail);
            }
        }

        return bossFightDetailData;
    }

    /// <summary>
    /// Reads one live damage-ranking row.
    /// </summary>
    public static PlayerRTDamage parsePlayerRTDamage(JSONObject pJson)
    {
        PlayerRTDamage playerRTDamage = new PlayerRTDamage();
        playerRTDamage.rank = pJson.getInt("rank");
        playerRTDamage.name = pJson.getStr("name");
        playerRTDamage.damage = pJson.getLong("damage");
        return playerRTDamage;
    }

    /// <summary>
    /// Reads total and own damage, then the ranking rows in reply order with no re-sorting.
    /// </summary>
    public static BossRTPlayerRankData parseBossRTPlayerRankData(JSONObject pJson)
    {
        BossRTPlayerRankData bossRTPlayerRankData = new BossRTPlayerRankData();
        bossRTPlayerRankData.totalDamage = pJson.getLong("totalDamage");
        bossRTPlayerRankData.myDamage = pJson.getLong("playerDamage");
        bossRTPlayerRankData.playerRTDamages = new List<PlayerRTDamage>();
        JSONObject playerRTDamages = pJson.GetField("damageRank");
        foreach (JSONObject playerRTDamageJson in playerRTDamages.list)
        {
            bossRTPlayerRankData.playerRTDamages.Add(parsePlayerRTDamage(playerRTDamageJson));
        }
        return bossRTPlayerRankData;
    }

    /// <summary>
    /// The inspire fields sit at the top level of this reply, so the whole object is passed to
    /// parseInspireDetail instead of a nested field.
    /// </summary>
    public static BossInspireData parseBossInspireData(JSONObject pJson)
    {
        BossInspireData bossInspireData = new BossInspireData();
        bossInspireData.inspireDetail = parseInspireDetail(pJson);
        return bossInspireData;
    }
}
