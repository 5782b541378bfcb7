// Stand-in for the game server: the chapter rewards (9001 list, 9002 take, 9010 the normal one due, 9011 the
// all-star one due). A chapter's reward (passType 0) is due when each of its normal stages is passed, its all-star
// reward (passType 1) when each has three stars; data/chapterreward.json gives what each holds. A reward's id is
// the chapter id × 10 + its passType.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class ChapterReward
    {
        /// <summary>The rewards due to the player, as the client's StageReward {rewardId, chapterId, isReceive, passType}.</summary>
        private static List<JsonObject> due(Session pSession)
        {
            PlayerState p = pSession.player;
            List<JsonObject> list = new List<JsonObject>();
            foreach (JsonNode chapter in pSession.server.data.prototypeList(4000, "chapters"))
            {
                int stars = 3;
                foreach (JsonNode stage in chapter["stages"].AsArray())
                {
                    StageProgress progress = p.stages.Find(s => s.stageId == Session.readInt(stage.AsObject(), "id"));
                    if (Session.readInt(stage.AsObject(), "stage_stype") == 1)
                    {
                        stars = Math.Min(stars, progress == null ? 0 : progress.starCount);
                    }
                }
                int chapterId = Session.readInt(chapter.AsObject(), "id");
                for (int passType = 0; passType < 2 && stars >= (passType == 0 ? 1 : 3); passType++)
                {
                    long rewardId = chapterId * 10 + passType;
                    list.Add(new JsonObject { ["rewardId"] = rewardId, ["chapterId"] = chapterId, ["isReceive"] = p.chapterRewardsTaken.Contains(rewardId) ? 1 : 0, ["passType"] = passType });
                }
            }
            return list;
        }

        /// <summary>9001 → {dataList}: the rewards due.</summary>
        [Command(9001)]
        static JsonObject list(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["dataList"] = new JsonArray(due(pSession).ToArray()) };
        }

        /// <summary>9002 {rewardId} → {}: a reward due and not taken gives its items. Then 13000 [0, 6].</summary>
        [Command(9002)]
        static JsonObject take(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject reward = due(pSession).Find(r => Session.readLong(r, "rewardId") == Session.readLong(pRequest, "rewardId"));
            if (reward == null || Session.readInt(reward, "isReceive") == 1)
            {
                return Server.error(Server.failed, "no such chapter reward to take");
            }
            p.chapterRewardsTaken.Add(Session.readLong(reward, "rewardId"));
            p.giveAll(pSession.server.data.table("chapterreward")[Session.readInt(reward, "passType") == 0 ? "normal" : "allStar"].AsArray());
            Update.pushStates(pSession, PlayerState.servedStates(pSession.server, new List<int> { Update.playerState, Update.itemState }));
            return new JsonObject();
        }

        /// <summary>The first reward of pPassType due and not taken → {rewardId, chapterId, msg}.</summary>
        private static JsonObject next(Session pSession, int pPassType)
        {
            JsonObject reward = due(pSession).Find(r => Session.readInt(r, "passType") == pPassType && Session.readInt(r, "isReceive") == 0);
            if (reward == null)
            {
                return Server.error(Server.failed, "no chapter reward due");
            }
            int chapterId = Session.readInt(reward, "chapterId");
            string name = Session.readString(pSession.server.data.find(4000, "chapters", "id", chapterId), "name");
            return new JsonObject { ["rewardId"] = reward["rewardId"].DeepClone(), ["chapterId"] = chapterId, ["msg"] = name };
        }

        /// <summary>9010 → the chapter reward due.</summary>
        [Command(9010)]
        static JsonObject normal(Session pSession, JsonObject pRequest)
        {
            return next(pSession, 0);
        }

        /// <summary>9011 → the all-star reward due.</summary>
        [Command(9011)]
        static JsonObject allStar(Session pSession, JsonObject pRequest)
        {
            return next(pSession, 1);
        }
    }
}
