// Stand-in for the game server's static data: the prototype tables (data/<cmd>-<name>.json, each the
// body of that command's answer) and the other small tables (data/player.json, data/shop.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public class DataTables
    {
        /// <summary>Prototype command → the answer body (without cmd/codeState).</summary>
        public readonly SortedDictionary<int, JsonObject> prototypes = new SortedDictionary<int, JsonObject>();
        /// <summary>The other tables by file name without extension.</summary>
        public readonly Dictionary<string, JsonObject> tables = new Dictionary<string, JsonObject>();
        /// <summary>Taken from the prototype files' content, so an edited table reaches clients with a cache;
        /// kept below 2^24 so that it survives a float on the client.</summary>
        public long prototypesVersion;

        public static DataTables load(string pFolder)
        {
            DataTables data = new DataTables();
            List<string> files = new List<string>(Directory.GetFiles(pFolder, "*.json"));
            files.Sort(StringComparer.Ordinal);
            StringBuilder all = new StringBuilder();
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                string text = File.ReadAllText(file);
                JsonObject json = JsonNode.Parse(text, null, new System.Text.Json.JsonDocumentOptions { CommentHandling = System.Text.Json.JsonCommentHandling.Skip }).AsObject();
                int dash = name.IndexOf('-');
                int cmd;
                if (dash > 0 && int.TryParse(name.Substring(0, dash), out cmd))
                {
                    data.prototypes[cmd] = json;
                    all.Append(name).Append(text);
                }
                else
                {
                    data.tables[name] = json;
                }
            }
            if (data.prototypes.ContainsKey(4000))
            {
                makeStages(data.prototypes[4000]);
            }
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(all.ToString()));
            data.prototypesVersion = BitConverter.ToInt64(hash, 0) & 0xFFFFFF;
            return data;
        }

        /// <summary>The stages of each chapter that lists none, made by the table's stageRule (said in its comment);
        /// the rule itself is not sent.</summary>
        static void makeStages(JsonObject pTable)
        {
            JsonObject rule = pTable["stageRule"] as JsonObject;
            if (rule == null)
            {
                return;
            }
            pTable.Remove("stageRule");
            int count = Session.readInt(rule, "stagesPerChapter");
            JsonArray drops = rule["equipDrops"].AsArray(), scenes = rule["scenes"].AsArray(), heroes = rule["heroes"].AsArray();
            foreach (JsonNode chapter in pTable["chapters"].AsArray())
            {
                if (chapter["stages"] != null)
                {
                    continue;
                }
                int c = Session.readInt(chapter.AsObject(), "id");
                JsonArray stages = new JsonArray();
                for (int n = 1; n <= count + 1; n++)
                {
                    bool elite = n > count;
                    int turn = (c - 1) * count + n - 1;
                    JsonObject stage = rule[elite ? "elite" : "normal"].DeepClone().AsObject();
                    stage["id"] = c * 100 + (elite ? Session.readInt(rule, "eliteNumber") : n);
                    stage["name"] = elite ? "Elite " + c : "Stage " + c + "-" + n;
                    stage["des"] = elite ? "A hard fight for chapter " + c + "." : "Clear the enemy camp " + c + "-" + n + ".";
                    stage["sceneName"] = scenes[turn % scenes.Count].DeepClone();
                    stage["icon"] = heroes[turn % heroes.Count]["icon"].DeepClone();
                    stage["modelId"] = heroes[turn % heroes.Count]["modelId"].DeepClone();
                    int exp = Session.readInt(rule, "exp") + Session.readInt(rule, "expPerChapter") * (c - 1);
                    stage["rewardExp"] = elite ? exp * Session.readInt(rule, "eliteExpFactor") : exp + Session.readInt(rule, "expPerStage") * (n - 1);
                    if (!elite)
                    {
                        stage["type"] = n == count ? Session.readInt(rule, "lastType") : Session.readInt(stage, "type");
                        stage["rewardGold"] = Session.readInt(rule, "silverPerChapter") * c;
                        stage["drops"] = new JsonArray(new JsonObject { ["itemId"] = drops[turn % drops.Count].DeepClone(), ["count"] = 1 });
                    }
                    if (rule["talks"]?[stage["id"].ToString()] is JsonObject talk)
                    {
                        stage["startTalk"] = talk["startTalk"].DeepClone();
                        stage["endTalk"] = talk["endTalk"].DeepClone();
                    }
                    stages.Add(stage);
                }
                chapter["stages"] = stages;
            }
        }

        public JsonArray prototypeList(int pCmd, string pListKey)
        {
            return prototypes[pCmd][pListKey].AsArray();
        }

        /// <summary>The entry of a prototype list whose pIdKey is pId, or null.</summary>
        public JsonObject find(int pCmd, string pListKey, string pIdKey, int pId)
        {
            foreach (JsonNode node in prototypeList(pCmd, pListKey))
            {
                if (Session.readInt(node.AsObject(), pIdKey) == pId)
                {
                    return node.AsObject();
                }
            }
            return null;
        }

        public JsonObject table(string pName)
        {
            return tables[pName];
        }
    }
}
