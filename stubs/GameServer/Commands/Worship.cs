// Stand-in for the game server: the check before worshipping the arena's champion (10010): the player's
// contribution and the day's worships (data/arena.json "worship"). The worship itself (10011) has no requester.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Worship
    {
        /// <summary>10010 → {jungong, recoverTime, normalCount, highCount, ratioCout}.</summary>
        [Command(10010)]
        static JsonObject check(Session pSession, JsonObject pRequest)
        {
            JsonObject worship = pSession.server.data.table("arena")["worship"].AsObject();
            return new JsonObject
            {
                ["jungong"] = pSession.player.jungong,
                ["recoverTime"] = 0,
                ["normalCount"] = Session.readInt(worship, "normalCount"),
                ["highCount"] = Session.readInt(worship, "highCount"),
                ["ratioCout"] = Session.readInt(worship, "ratioCount")
            };
        }
    }
}
