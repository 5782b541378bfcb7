// Stand-in for the game server: the hero recruit state (5090), from the player's state and data/recruit.json;
// recruiting (5091): a hero of the mode's pool, or its souls when the player has it already.
using System;
using System.Collections.Generic;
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

        /// <summary>5091 {mode 0 low, 1 middle, 2 high} → {type 0 hero / 1 souls, heroId, count}: free when the mode's
        /// free recruit is due (then its time starts again), else for gold.</summary>
        [Command(5091)]
        static JsonObject recruit(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int mode = Session.readInt(pRequest, "mode", -1);
            if (p == null || mode < 0 || mode > 2)
            {
                return Server.error(Server.failed, "no such recruit");
            }
            JsonObject table = pSession.server.data.table("recruit");
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long[] freeAt = { p.recruitLowFreeAt, p.recruitMiddleFreeAt, p.recruitHighFreeAt };
            bool free = freeAt[mode] <= now && (mode != 0 || p.recruitLowFree > 0);
            int price = Session.readInt(table, new[] { "lowNeedGold", "middleNeedGold", "highNeedGold" }[mode]);
            if (!free && p.gold < price)
            {
                return Server.error(Server.failed, "not enough gold");
            }
            if (free)
            {
                long next = now + (long)table["freeCdMinutes"][mode] * 60000;
                if (mode == 0) { p.recruitLowFree--; p.recruitLowFreeAt = next; }
                else if (mode == 1) { p.recruitMiddleFreeAt = next; }
                else { p.recruitHighFreeAt = next; }
            }
            else
            {
                p.gold -= price;
            }
            if (mode == 1) p.recruitMiddleDone = true;
            if (mode == 2) p.recruitHighDone = true;
            List<int> pool = new List<int>();
            foreach (JsonNode id in table["pools"][mode].AsArray())
            {
                pool.Add((int)id);
            }
            int heroId = pool[Random.Shared.Next(pool.Count)];
            if (p.findHero(heroId) == null)
            {
                p.addHero(pSession.server, heroId);
                Update.pushStates(pSession, Update.playerState, Update.heroState, Update.skillState);
                return new JsonObject { ["type"] = 0, ["heroId"] = heroId, ["count"] = 1 };
            }
            int count = (int)table["soulsForOwned"][mode];
            p.souls.TryGetValue(heroId, out int owned);
            p.souls[heroId] = owned + count;
            Update.pushStates(pSession, Update.playerState, 5);
            return new JsonObject { ["type"] = 1, ["heroId"] = heroId, ["count"] = count };
        }
    }
}
