// Stand-in for the game server: the refresh push (13000 updateStateData) and the update commands the client
// then sends (13001 skills, 13002 equipment, 13003 heroes). The client re-requests the list of each pushed state
// (UpdateStateDataHandler: 0 player ... 8 stages, 22 tasks).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Update
    {
        // the update states of the client's UpdateStateDataHandler
        public const int playerState = 0;
        public const int equipmentState = 1;
        public const int skillState = 2;
        public const int heroState = 4;
        public const int itemState = 6;

        /// <summary>Pushes 13000 {updateList} after the current answer: the client re-requests those lists.</summary>
        public static void pushStates(Session pSession, params int[] pStates)
        {
            JsonArray list = new JsonArray();
            foreach (int state in pStates)
            {
                list.Add(state);
            }
            pSession.push(13000, new JsonObject { ["updateList"] = list });
        }

        /// <summary>The entries of a full list answer, each marked updateState 0 (changed or new), under pKey.</summary>
        private static JsonObject changed(JsonObject pFullAnswer, string pListKey, string pKey)
        {
            if (!pFullAnswer.ContainsKey(pListKey))
            {
                return pFullAnswer;
            }
            JsonArray list = new JsonArray();
            foreach (JsonNode node in pFullAnswer[pListKey].AsArray())
            {
                JsonObject entry = (JsonObject)node.DeepClone();
                entry["updateState"] = 0;
                list.Add(entry);
            }
            return new JsonObject { [pKey] = list };
        }

        /// <summary>13001 → {updateSkills}: all skills, as changed, and the ones gone since the last update.</summary>
        [Command(13001)]
        static JsonObject skills(Session pSession, JsonObject pRequest)
        {
            JsonObject answer = changed(Player.skills(pSession, pRequest), "skills", "updateSkills");
            foreach (long id in pSession.player.skillsGone)
            {
                answer["updateSkills"].AsArray().Add(new JsonObject { ["updateState"] = -1, ["pkid"] = id });
            }
            pSession.player.skillsGone.Clear();
            return answer;
        }

        /// <summary>13002 → {updateEquips}: all equipment, as changed.</summary>
        [Command(13002)]
        static JsonObject equipment(Session pSession, JsonObject pRequest)
        {
            return changed(Player.equipment(pSession, pRequest), "equips", "updateEquips");
        }

        /// <summary>13003 → {updateHeros}: all heroes, as changed.</summary>
        [Command(13003)]
        static JsonObject heroes(Session pSession, JsonObject pRequest)
        {
            JsonObject answer = changed(Player.heroes(pSession, pRequest), "heros", "updateHeros");
            // the heroes gone (decomposed, given up) since the last update
            foreach (long pkid in pSession.player.heroesGone)
            {
                answer["updateHeros"].AsArray().Add(new JsonObject { ["updateState"] = -1, ["pkid"] = pkid });
            }
            pSession.player.heroesGone.Clear();
            return answer;
        }
    }
}
