// Stand-in for the game server: the world boss check (23000), from the daily open times in data/boss.json;
// the fights are not served, so there is no last killer.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Boss
    {
        /// <summary>23000 → open: {activityState 1, modeId, bossName, leftEndTime}; closed: {activityState 0,
        /// leftOpenTime, killerName, killerTokenCount} (times in ms).</summary>
        [Command(23000)]
        static JsonObject check(Session pSession, JsonObject pRequest)
        {
            if (pSession.player == null)
            {
                return Server.error(Server.failed, "not logged in");
            }
            JsonObject boss = pSession.server.data.table("boss");
            DateTime start, end;
            Activity.dailyWindow(boss, DateTime.Now, out start, out end);
            if (start > DateTime.Now)
            {
                return new JsonObject
                {
                    ["activityState"] = 0,
                    ["leftOpenTime"] = Activity.millisecondsUntil(start),
                    ["killerName"] = "",
                    ["killerTokenCount"] = 0
                };
            }
            return new JsonObject
            {
                ["activityState"] = 1,
                ["modeId"] = Session.readInt(boss, "modelId"),
                ["bossName"] = Session.readString(boss, "name"),
                ["leftEndTime"] = Activity.millisecondsUntil(end)
            };
        }
    }
}
