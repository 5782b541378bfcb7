// Stand-in for the game server: the caravans crossing the map (push 12040 {caravanCount, obtainCount}) and
// taking one (12041), a few a day, each worth the reward of data/social.json.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Caravan
    {
        /// <summary>Queues 12040: the caravans left on the map today and those taken.</summary>
        public static void push(Session pSession)
        {
            PlayerState p = pSession.player;
            p.startSocialDay(pSession.server);
            int daily = Session.readInt(pSession.server.data.table("social")["caravan"].AsObject(), "dailyCount");
            pSession.push(12040, new JsonObject { ["caravanCount"] = p.caravansLeft, ["obtainCount"] = daily - p.caravansLeft });
        }

        /// <summary>12041 → {}: takes a caravan; its reward (8007), the refresh and the caravans left (12040) follow.</summary>
        [Command(12041)]
        static JsonObject take(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            p.startSocialDay(pSession.server);
            if (p.caravansLeft <= 0)
            {
                return Server.error(Server.failed, "no caravan left today");
            }
            p.caravansLeft--;
            JsonObject c = pSession.server.data.table("social")["caravan"].AsObject();
            p.socialRewards(pSession, new JsonArray { new JsonObject { ["itemId"] = Session.readInt(c, "rewardItem"), ["count"] = Session.readInt(c, "rewardCount") } });
            push(pSession);
            return new JsonObject();
        }
    }
}
