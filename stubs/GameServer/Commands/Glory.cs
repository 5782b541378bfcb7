// Stand-in for the game server: the player's glories (3040), those the player has earned (PlayerState.Tasks.cs).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Glory
    {
        /// <summary>3040 → {gloryInfoData: [{gloryId, updateTime}]}.</summary>
        [Command(3040)]
        static JsonObject glories(Session pSession, JsonObject pRequest)
        {
            pSession.player.awardGlories(pSession.server);
            JsonArray list = new JsonArray();
            foreach (var glory in pSession.player.glories)
            {
                list.Add(new JsonObject { ["gloryId"] = glory.Key, ["updateTime"] = glory.Value });
            }
            return new JsonObject { ["gloryInfoData"] = list };
        }
    }
}
