// Stand-in for the game's account and game servers: the settings (address, ports, server list, data folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServerStandIn
{
    public class ServerEntry
    {
        public int serverId;
        public string identity = "";
        public string name = "";
        public int status;
        public int type;
        // the players ahead in this server's queue: a certification waits that many re-asks, one place each
        public int queue;
    }

    public class Settings
    {
        public string host = "127.0.0.1";
        // 0 picks a free port; Server.httpPort/socketPort tell which.
        public int httpPort = 7070;
        public int socketPort = 7071;
        // relative paths are taken from the settings file's folder
        public string dataPath = "data";
        // the reincarnation switch sent with the login answer
        public int isopen = 1;
        public List<ServerEntry> servers = new List<ServerEntry>();
        // "veteran": a new account starts well into the game, as data/player.json's "veteran" says; "" (the default):
        // a new player
        public string start = "";
        // the world boss's daily window: it comes out at each of bossHours for bossMinutes; unset: data/boss.json's
        public List<int> bossHours;
        public int bossMinutes;

        public static Settings load(string pPath)
        {
            Settings settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(pPath),
                new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip });
            string folder = Path.GetDirectoryName(Path.GetFullPath(pPath));
            settings.dataPath = Path.GetFullPath(Path.Combine(folder, settings.dataPath));
            return settings;
        }

        /// <summary>The settings.json beside the program.</summary>
        public static Settings loadDefault()
        {
            return load(Path.Combine(AppContext.BaseDirectory, "settings.json"));
        }
    }
}
