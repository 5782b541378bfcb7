// Stand-in for the game server: the tasks (22000 list, 22002 update, 22001 take a reward) of the task table
// (4024). A task shows when it starts a chain or its parent's reward is taken, and the level fits; its progress
// comes from the player's state (stages, stars, level, VIP level) or what the player did (PlayerState.Tasks.cs).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Tasks
    {
        // the client's TaskState values
        const int accomplished = 1;
        const int taken = 2;

        /// <summary>The tasks the player sees, each {state, taskId, taskType, param, taskParam, rewards}.</summary>
        static JsonArray shown(Session pSession)
        {
            PlayerState p = pSession.player;
            JsonArray list = new JsonArray();
            foreach (JsonNode node in pSession.server.data.prototypeList(4024, "taskData"))
            {
                JsonObject task = node.AsObject();
                int taskId = Session.readInt(task, "taskId");
                int parentId = Session.readInt(task, "parentId");
                if (parentId != 0 && !p.tasksTaken.Contains(parentId) || Session.readInt(task, "openLevel") > p.level)
                {
                    continue;
                }
                int type = Session.readInt(task, "taskType");
                int cond = Session.readInt(task, "taskCond");
                int param = p.taskParam(pSession.server, task);
                list.Add(new JsonObject
                {
                    ["state"] = p.tasksTaken.Contains(taskId) ? taken : param >= cond ? accomplished : 0,
                    ["taskId"] = taskId,
                    ["taskType"] = type,
                    ["param"] = param,
                    ["taskParam"] = cond,
                    ["rewards"] = task["rewardItems"].DeepClone()
                });
            }
            return list;
        }

        /// <summary>22000 and 22002 → {completeds, receiveds, taskDataList}.</summary>
        [Command(22000)]
        [Command(22002)]
        public static JsonObject list(Session pSession, JsonObject pRequest)
        {
            JsonArray tasks = shown(pSession);
            JsonArray completeds = new JsonArray();
            JsonArray receiveds = new JsonArray();
            foreach (JsonNode task in tasks)
            {
                int state = (int)task["state"];
                // a taken task stays accomplished: the client shows "taken" for the accomplished ones that are taken
                if (state == accomplished || state == taken)
                {
                    completeds.Add((int)task["taskId"]);
                }
                if (state == taken)
                {
                    receiveds.Add((int)task["taskId"]);
                }
            }
            return new JsonObject { ["completeds"] = completeds, ["receiveds"] = receiveds, ["taskDataList"] = tasks };
        }

        /// <summary>22001 {taskId} → {taskId, result 1, message}: the reward of an accomplished task is given (8007)
        /// and the player, items and tasks refreshed (13000).</summary>
        [Command(22001)]
        static JsonObject takeReward(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int taskId = Session.readInt(pRequest, "taskId");
            JsonNode task = null;
            foreach (JsonNode node in shown(pSession))
            {
                if ((int)node["taskId"] == taskId)
                {
                    task = node;
                }
            }
            if (task == null || (int)task["state"] != accomplished)
            {
                return Server.error(Server.failed, task == null ? "no such task" : (int)task["state"] == taken ? "the reward is taken" : "the task is not accomplished");
            }
            p.tasksTaken.Add(taskId);
            pSession.push(8007, new JsonObject { ["getItemData"] = p.giveAll(task["rewards"].AsArray()) });
            Update.pushStates(pSession, Update.playerState, Update.itemState, 22);
            return new JsonObject { ["taskId"] = taskId, ["result"] = 1, ["message"] = "" };
        }
    }
}
