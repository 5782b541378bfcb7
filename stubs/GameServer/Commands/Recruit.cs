// Stand-in for the game server: the hero recruit state (5090), from the player's state and data/recruit.json;
// recruiting itself (5091) is not served.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Recruit
    {
        /// <summary>5090 → {lowRemainingCount, lowNeedGold, lowRemainingTime, middleFirst, middleNeedGold,
        /// middleRemainingTime, highFirst, highNeedGold, highRemainingTime}: free counts, prices, ms to the next
        /// free recruit, and whether the first recruit of a kind was made (1).</summary>
        [Command(5090)]
        static JsonObject state(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null)
            {
                return Server.error(Server.failed, "not logged in");
            }
            JsonObject recruit = pSession.server.data.table("recruit");
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return new JsonObject
            {
                ["lowRemainingCount"] = p.recruitLowFree,
                ["lowNeedGold"] = Session.readInt(recruit, "lowNeedGold"),
                ["lowRemainingTime"] = Math.Max(0, p.recruitLowFreeAt - now),
                ["middleFirst"] = p.recruitMiddleDone ? 1 : 0,
                ["middleNeedGold"] = Session.readInt(recruit, "middleNeedGold"),
                ["middleRemainingTime"] = Math.Max(0, p.recruitMiddleFreeAt - now),
                ["highFirst"] = p.recruitHighDone ? 1 : 0,
                ["highNeedGold"] = Session.readInt(recruit, "highNeedGold"),
                ["highRemainingTime"] = Math.Max(0, p.recruitHighFreeAt - now)
            };
        }
    }
}
