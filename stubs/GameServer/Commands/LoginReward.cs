// Stand-in for the game server: taking the cumulative-login reward (12071), the next day's of data/signin.json
// "loginRewards" once the player has logged in on that many days (12070 in Activity.cs tells).
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class LoginReward
    {
        /// <summary>12071 → {}: the reward is given (8007) and player and items refreshed.</summary>
        [Command(12071)]
        static JsonObject take(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray rewards = pSession.server.data.table("signin")["loginRewards"].AsArray();
            int days = Math.Min(pSession.server.data.prototypeList(4026, "dailyLoginDataList").Count, rewards.Count);
            if (p.loginRewardsTaken >= Math.Min(p.loginDays, days))
            {
                return Server.error(Server.failed, "no login reward waiting");
            }
            JsonArray items = rewards[p.loginRewardsTaken].AsArray();
            p.loginRewardsTaken++;
            pSession.push(8007, new JsonObject { ["getItemData"] = p.giveAll(items) });
            Update.pushStates(pSession, Update.playerState, Update.itemState);
            return new JsonObject();
        }
    }
}
