/*
 * Checks the world boss's window ranking and its token shop after one fight. afterAFight sets the
 * boss to be out from the current hour for two hours, creates the account, and fights once in
 * BossScene, which leaves the player with boss tokens. The tests then go through the scene's
 * buttons and compare the screen against the player state the server keeps.
 */
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The world boss's rankings and token shop, after a fight in the boss scene.
public class BossTests
{
    // A player in BossScene who has hit the boss once (it is out from the start of this hour for two hours).
    static GameSession afterAFight(string pAccount)
    {
        GameSession session = new GameSession();
        session.server.data.table("boss")["openHours"] = new System.Text.Json.Nodes.JsonArray(DateTime.Now.Hour);
        session.server.data.table("boss")["openMinutes"] = 120;
        session.newPlayer(pAccount, pAccount.ToUpper());
        session.tap("FunctionManager", "openBoss");
        session.waitFor("button buttonFightDetail");
        session.tap("buttonFightDetail");
        session.waitFor("button battleButton");
        session.tap("battleButton");
        session.waitFor("labelRecoverTimer", 60);
        return session;
    }

    [Fact]
    public void theWindowsRankingListsThePlayersDamageAndTokens()
    {
        using (GameSession session = afterAFight("bpr"))
        {
            session.tap("buttonBack");
            session.waitFor("[scene land_0]");
            session.tap("FunctionManager", "openBoss");
            session.waitFor("button rankButton");
            session.tap("rankButton");
            session.waitFor("labelName: BPR");
            session.waitFor("labelPage: 1/1");
            Assert.Contains("labelRank: 1:", session.screen());
            // The token reward shown must be the token count the server stored for the player.
            Assert.Contains("labelTokenReward: " + session.player("bpr").beastToken, session.screen());
        }
    }

    [Fact]
    public void tokenGoodsAreBoughtForTokensAndTooDearGoodsAreRefused()
    {
        using (GameSession session = afterAFight("bts"))
        {
            PlayerState p = session.player("bts");
            int tokens = p.beastToken;
            int cards = p.items.Find(i => i.itemId == 10001)?.count ?? 0;
            // The first good costs 3 tokens, so the fight must have given at least that many.
            Assert.True(tokens >= 3);
            session.tap("buttonShop");
            session.waitFor("labelName: Silver Chest");
            session.tap("View_BossTokenShopCell(Clone)", "choose");
            session.waitFor("view   TipChooseView");
            session.tap("TipChooseView(Clone)", "sure");
            session.waitFor("labelItemName: Order Card");
            session.waitFor("labelBossToken: " + (tokens - 3));
            // The bought Order Card is item 10001, and its count grows by one.
            Assert.Equal(cards + 1, p.items.Find(i => i.itemId == 10001).count);
            // The message goes straight to the list with index 1, choosing the second good, which
            // costs more than the tokens left.
            GameObject.Find("View_BossTokenShopList(Clone)").SendMessage("choose", 1);
            session.waitFor("view   TipChooseView");
            session.tap("TipChooseView(Clone)", "sure");
            session.waitFor("not enough boss tokens");
            // A refused purchase takes no tokens.
            Assert.Equal(tokens - 3, p.beastToken);
        }
    }
}
