// Stand-in for the game's account server (HTTP) and game server (socket): one object runs both on the
// settings' host; tests and the host may run it in-process with Server.start / stop.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServerStandIn
{
    /// <summary>One game command: reads the request, returns the answer's fields (cmd and codeState are added).</summary>
    public delegate JsonObject CommandHandler(Session pSession, JsonObject pRequest);

    /// <summary>Marks a static CommandHandler method as the handler of a command; found by reflection.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandAttribute : Attribute
    {
        public int cmd;
        public CommandAttribute(int pCmd)
        {
            cmd = pCmd;
        }
    }

    public class Server
    {
        // codeState values of the stand-in
        public const int ok = 1;
        public const int failed = 2;
        public const int notServed = 9;
        // the one command served before the session has its player
        public const int loginCmd = 3000;

        /// <summary>Where the servers write one line per request; null keeps them quiet.</summary>
        public static Action<string> log = Console.WriteLine;

        public Settings settings;
        public DataTables data;
        public AccountServer accountServer;
        public int httpPort;
        public int socketPort;

        // every game-state change runs under this lock
        public readonly object stateLock = new object();
        public readonly Dictionary<string, PlayerState> players = new Dictionary<string, PlayerState>();
        public readonly Dictionary<int, CommandHandler> commands = new Dictionary<int, CommandHandler>();
        public long nextPlayerId = 10001;

        private TcpListener socketListener;
        private readonly List<Session> sessions = new List<Session>();
        private volatile bool isStopped;

        public static Server start(Settings pSettings)
        {
            Server server = new Server();
            server.settings = pSettings;
            server.data = DataTables.load(pSettings.dataPath);
            if (pSettings.bossHours != null)
            {
                server.data.table("boss")["openHours"] = new JsonArray(pSettings.bossHours.ConvertAll(h => (JsonNode)h).ToArray());
                server.data.table("boss")["openMinutes"] = pSettings.bossMinutes;
            }
            server.registerCommands();

            server.socketListener = new TcpListener(IPAddress.Parse(pSettings.host), pSettings.socketPort);
            server.socketListener.Start();
            server.socketPort = ((IPEndPoint)server.socketListener.LocalEndpoint).Port;
            server.accountServer = new AccountServer(server);
            server.httpPort = server.accountServer.start(pSettings.host, pSettings.httpPort);

            Thread thread = new Thread(server.acceptLoop);
            thread.IsBackground = true;
            thread.Start();
            write("account server http://" + pSettings.host + ":" + server.httpPort + "/, game socket " + pSettings.host + ":" + server.socketPort);
            return server;
        }

        public void stop()
        {
            isStopped = true;
            socketListener.Stop();
            accountServer.stop();
            lock (sessions)
            {
                foreach (Session session in sessions)
                {
                    session.close();
                }
                sessions.Clear();
            }
        }

        public static void write(string pLine)
        {
            Action<string> output = log;
            if (output != null)
            {
                output(pLine);
            }
        }

        /// <summary>The server list entry with this id, or null.</summary>
        public ServerEntry findServer(int pServerId)
        {
            foreach (ServerEntry entry in settings.servers)
            {
                if (entry.serverId == pServerId)
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>The player of an account, made on first use (a new account has no role yet).</summary>
        public PlayerState getPlayer(string pAccount)
        {
            PlayerState player;
            if (!players.TryGetValue(pAccount, out player))
            {
                player = PlayerState.create(this, pAccount);
                players[pAccount] = player;
            }
            return player;
        }

        /// <summary>Kicks every other live connection of pSession's account (a newer login takes the account over).</summary>
        public void kickOthers(Session pSession)
        {
            List<Session> others = new List<Session>();
            lock (sessions)
            {
                foreach (Session session in sessions)
                {
                    if (session != pSession && session.player != null && session.player.account == pSession.player.account)
                    {
                        others.Add(session);
                    }
                }
            }
            foreach (Session session in others)
            {
                session.kick("This account has logged in elsewhere.");
            }
        }

        public static JsonObject error(int pCodeState, string pMessage)
        {
            return new JsonObject { ["codeState"] = pCodeState, ["errorMsg"] = pMessage };
        }

        /// <summary>Answers one request; unknown commands get an error so nothing waits.</summary>
        public JsonObject dispatch(Session pSession, int pCmd, JsonObject pRequest)
        {
            CommandHandler handler;
            JsonObject answer;
            if (!commands.TryGetValue(pCmd, out handler))
            {
                answer = error(notServed, "command " + pCmd + " is not served by the stand-in");
            }
            else if (pSession.player == null && pCmd != loginCmd)
            {
                answer = error(failed, "not logged in");
            }
            else
            {
                try
                {
                    lock (stateLock)
                    {
                        PlayerState player = pSession.player;
                        // a role made by this command starts at its level (the veteran start's too): no level-up for it
                        int level = player == null || !player.hasRole ? int.MaxValue : player.level;
                        answer = handler(pSession, pRequest) ?? new JsonObject();
                        // what the player did counts for the tasks; the client hears of their new progress (22002)
                        if (!answer.ContainsKey("codeState") && pSession.player != null && pSession.player.countDone(this, pCmd, answer))
                        {
                            pSession.push(22002, Tasks.list(pSession, null));
                        }
                        player?.levelUp(pSession, level);
                    }
                }
                catch (Exception e)
                {
                    write("command " + pCmd + " failed: " + e);
                    answer = error(failed, "command " + pCmd + " failed in the stand-in: " + e.Message);
                }
            }
            answer["cmd"] = pCmd;
            if (!answer.ContainsKey("codeState"))
            {
                answer["codeState"] = ok;
            }
            return answer;
        }

        private void registerCommands()
        {
            foreach (Type type in typeof(Server).Assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    foreach (CommandAttribute attribute in method.GetCustomAttributes<CommandAttribute>())
                    {
                        commands[attribute.cmd] = (CommandHandler)Delegate.CreateDelegate(typeof(CommandHandler), method);
                    }
                }
            }
            // the prototype tables come from the data folder, one file per command
            foreach (int cmd in data.prototypes.Keys)
            {
                commands[cmd] = Prototypes.answer;
            }
        }

        private void acceptLoop()
        {
            while (!isStopped)
            {
                TcpClient client;
                try
                {
                    client = socketListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(this, client);
                lock (sessions)
                {
                    sessions.Add(session);
                }
                Thread thread = new Thread(() =>
                {
                    session.run();
                    lock (sessions)
                    {
                        sessions.Remove(session);
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
