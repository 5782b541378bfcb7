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
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(all.ToString()));
            data.prototypesVersion = BitConverter.ToInt64(hash, 0) & 0xFFFFFF;
            return data;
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
