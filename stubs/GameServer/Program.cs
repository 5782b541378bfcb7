// Stand-in for the game's account and game servers: the console start.
// Usage: GameServer [settings.json] [--http PORT] [--socket PORT]   (port 0 = a free port)
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static int Main(string[] pArgs)
        {
            string settingsPath = null;
            int httpPort = -1;
            int socketPort = -1;
            for (int i = 0; i < pArgs.Length; i++)
            {
                if (pArgs[i] == "--http" && i + 1 < pArgs.Length)
                {
                    httpPort = int.Parse(pArgs[++i]);
                }
                else if (pArgs[i] == "--socket" && i + 1 < pArgs.Length)
                {
                    socketPort = int.Parse(pArgs[++i]);
                }
                else if (!pArgs[i].StartsWith("--"))
                {
                    settingsPath = pArgs[i];
                }
                else
                {
                    Console.Error.WriteLine("usage: GameServer [settings.json] [--http PORT] [--socket PORT]");
                    return 2;
                }
            }
            Settings settings = settingsPath == null ? Settings.loadDefault() : Settings.load(settingsPath);
            if (httpPort >= 0)
            {
                settings.httpPort = httpPort;
            }
            if (socketPort >= 0)
            {
                settings.socketPort = socketPort;
            }
            Server server = Server.start(settings);

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => quit.Set();
            quit.WaitOne();
            server.stop();
            return 0;
        }
    }
}
