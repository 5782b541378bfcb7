// Stand-in for the game server: the daily sign-in, pushed on entering the map when not signed in today (12030),
// and signing in (12031), with the rewards of data/signin.json "rewards", one a day in turn.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class SignIn
    {
        /// <summary>12030 {rewardId, count (days in a row), totalCount, maxCount, rewardCount, rewardDataList}.</summary>
        static JsonObject check(Session pSession)
        {
            PlayerState p = pSession.player;
            JsonArray rewards = pSession.server.data.table("signin")["rewards"].AsArray();
            JsonArray list = new JsonArray();
            foreach (JsonNode node in rewards)
            {
                JsonObject reward = node.AsObject();
                JsonObject item = pSession.server.data.find(4006, "itemData", "itemId", Session.readInt(reward, "itemId"));
                JsonObject entry = (JsonObject)reward.DeepClone();
                entry["type"] = item == null ? 0 : Session.readInt(item, "type");
                entry["icon"] = item == null ? "" : Session.readString(item, "icon");
                list.Add(entry);
            }
            return new JsonObject
            {
                ["rewardId"] = p.signInTotal % rewards.Count + 1,
                ["count"] = p.signInSeriate,
                ["totalCount"] = p.signInTotal,
                ["maxCount"] = rewards.Count,
                ["rewardCount"] = rewards.Count,
                ["rewardDataList"] = list
            };
        }

        /// <summary>Pushes 12030 after the current answer when the player has not signed in today.</summary>
        public static void pushCheck(Session pSession)
        {
            if (!pSession.player.signedInToday())
            {
                pSession.push(12030, check(pSession));
            }
        }

        /// <summary>12031 → {}: signs in once a day; the day's reward is given (8007) and player and items refreshed.</summary>
        [Command(12031)]
        static JsonObject signIn(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p.signedInToday())
            {
                return Server.error(Server.failed, "already signed in today");
            }
            JsonArray rewards = pSession.server.data.table("signin")["rewards"].AsArray();
            JsonObject reward = rewards[p.signInTotal % rewards.Count].AsObject();
            p.signInSeriate = p.signInDate == DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") ? p.signInSeriate + 1 : 1;
            p.signInTotal++;
            p.signInDate = DateTime.Now.ToString("yyyy-MM-dd");
            JsonArray items = new JsonArray { new JsonObject { ["itemId"] = Session.readInt(reward, "itemId"), ["count"] = Session.readInt(reward, "itemCount") } };
            pSession.push(8007, new JsonObject { ["getItemData"] = p.giveAll(items) });
            Update.pushStates(pSession, Update.playerState, Update.itemState);
            return new JsonObject();
        }
    }
}
