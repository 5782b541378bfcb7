// Stand-in for the game server's player records, task part: what the player has done, counted by task type
// (data/tasks.json names the commands and the gains each type counts), and the glories it earns (4022).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        // the client's TaskType values that are read from the player's state, not counted
        const int passStageTask = 1, obtainStarTask = 2, playerLevelTask = 4, vipLevelTask = 28, loginTask = 29;
        /// <summary>The first daily task type; the daily counts start again each day.</summary>
        public const int firstDailyTask = 17;
        /// <summary>Equipment, heroes and skills with a higher id were gained since the last count.</summary>
        private long countedId;

        private bool counted;

        /// <summary>After a command served well: counts it and what it gained by data/tasks.json, then the glories; true
        /// when anything was counted.</summary>
        public bool countDone(Server pServer, int pCmd, JsonObject pAnswer)
        {
            counted = false;
            JsonObject table = pServer.data.table("tasks");
            count(table["countedBy"][pCmd.ToString()]);
            if (pCmd == Session.readInt(table, "recruitCmd"))
            {
                count(table["recruited"][color(pServer, 4001, "heros", Session.readInt(pAnswer, "heroId"))]);
            }
            JsonObject gained = table["gained"].AsObject();
            equips.FindAll(e => e.id > countedId).ForEach(e => count(gained["equips"][color(pServer, 4002, "equips", e.equipId)]));
            heroes.FindAll(h => h.pkid > countedId).ForEach(h => count(gained["heroes"][color(pServer, 4001, "heros", h.heroId)]));
            skills.FindAll(s => s.id > countedId).ForEach(s => count(gained["skills"][color(pServer, 4003, "skills", s.skillId)]));
            countedId = nextId - 1;
            awardGlories(pServer);
            return counted;
        }

        private static string color(Server pServer, int pCmd, string pList, int pId)
        {
            JsonObject proto = pServer.data.find(pCmd, pList, "id", pId);
            return proto == null ? "" : Session.readInt(proto, "color").ToString();
        }

        private void count(JsonNode pTypes)
        {
            foreach (JsonNode type in pTypes as JsonArray ?? new JsonArray())
            {
                taskProgress.TryGetValue((int)type, out int done);
                taskProgress[(int)type] = done + 1;
                counted = true;
            }
        }

        /// <summary>A new day: the daily counts and the daily tasks' rewards start again.</summary>
        private void startTaskDay(Server pServer)
        {
            foreach (int type in new List<int>(taskProgress.Keys))
            {
                if (type >= firstDailyTask)
                {
                    taskProgress.Remove(type);
                }
            }
            tasksTaken.RemoveAll(id => Session.readInt(pServer.data.find(4024, "taskData", "taskId", id) ?? new JsonObject(), "taskType") >= firstDailyTask);
        }

        /// <summary>How far the player is on a condition {taskType, taskCond, refChapterId} of a task or glory.</summary>
        public int taskParam(Server pServer, JsonObject pCondition)
        {
            int cond = Session.readInt(pCondition, "taskCond");
            switch (Session.readInt(pCondition, "taskType"))
            {
                case passStageTask:
                    return stages.Exists(s => s.stageId == cond && s.starCount > 0) ? cond : 0;
                case obtainStarTask:
                    int stars = 0;
                    stages.FindAll(s => s.stageId / 100 == Session.readInt(pCondition, "refChapterId")).ForEach(s => stars += s.starCount);
                    return stars;
                case playerLevelTask:
                    return level;
                case vipLevelTask:
                    return vipLevel;
                case loginTask:
                    return 1;
                default:
                    taskProgress.TryGetValue(Session.readInt(pCondition, "taskType"), out int done);
                    return done;
            }
        }

        /// <summary>Each glory whose condition holds is earned (the time kept), replacing the lower levels of its kind;
        /// a lasting one (durType 1) is lost again when its condition no longer holds.</summary>
        public void awardGlories(Server pServer)
        {
            foreach (JsonNode node in pServer.data.prototypeList(4022, "gloryProData"))
            {
                JsonObject glory = node.AsObject();
                int id = Session.readInt(glory, "gloryId");
                bool holds = taskParam(pServer, glory) >= Session.readInt(glory, "taskCond");
                if (holds && !glories.ContainsKey(id) && !hasHigherGlory(pServer, glory))
                {
                    glories[id] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    foreach (JsonNode other in pServer.data.prototypeList(4022, "gloryProData"))
                    {
                        if (Session.readInt(other.AsObject(), "kindId") == Session.readInt(glory, "kindId") && Session.readInt(other.AsObject(), "level") < Session.readInt(glory, "level"))
                        {
                            glories.Remove(Session.readInt(other.AsObject(), "gloryId"));
                        }
                    }
                }
                else if (!holds && Session.readInt(glory, "durType") == 1)
                {
                    glories.Remove(id);
                }
            }
        }

        private bool hasHigherGlory(Server pServer, JsonObject pGlory)
        {
            foreach (JsonNode other in pServer.data.prototypeList(4022, "gloryProData"))
            {
                if (glories.ContainsKey(Session.readInt(other.AsObject(), "gloryId")) && Session.readInt(other.AsObject(), "kindId") == Session.readInt(pGlory, "kindId")
                    && Session.readInt(other.AsObject(), "level") > Session.readInt(pGlory, "level"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
