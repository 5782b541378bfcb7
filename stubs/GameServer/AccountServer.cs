// Stand-in for the game's account server: a tiny HTTP server answering the paths the client builds
// (server list, certification, startup, account login/register, choose server) with JSON.
// GET query and POST form fields are both read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServerStandIn
{
    public class AccountServer
    {
        private Server server;
        private TcpListener listener;
        private volatile bool isStopped;
        // the accounts of loginAction/registerAction: username → password; the id is the order of registration
        private readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        private readonly Dictionary<string, long> accountIds = new Dictionary<string, long>();
        // a refused certification's codeState: not 2, which the client takes for a queue place
        private const int refused = 3;
        // the seconds between a queued client's re-asks
        private const int queueSeconds = 1;
        // the re-asks of each account waiting in a server's queue (ServerEntry.queue): "account@serverId" → asks
        private readonly Dictionary<string, int> queueAsks = new Dictionary<string, int>();

        public AccountServer(Server pServer)
        {
            server = pServer;
        }

        /// <summary>Listens on pHost:pPort (0 = a free port) and returns the port.</summary>
        public int start(string pHost, int pPort)
        {
            listener = new TcpListener(IPAddress.Parse(pHost), pPort);
            listener.Start();
            Thread thread = new Thread(acceptLoop);
            thread.IsBackground = true;
            thread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void stop()
        {
            isStopped = true;
            listener.Stop();
        }

        private void acceptLoop()
        {
            while (!isStopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread thread = new Thread(() => serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void serve(TcpClient pClient)
        {
            try
            {
                using (pClient)
                {
                    NetworkStream stream = pClient.GetStream();
                    string head = readHead(stream);
                    if (head == null)
                    {
                        return;
                    }
                    string[] lines = head.Split("\r\n");
                    string[] requestLine = lines[0].Split(' ');
                    string target = requestLine.Length > 1 ? requestLine[1] : "/";
                    int contentLength = 0;
                    foreach (string line in lines)
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            contentLength = int.Parse(line.Substring(15).Trim());
                        }
                    }
                    byte[] body = new byte[contentLength];
                    int read = 0;
                    while (read < contentLength)
                    {
                        int count = stream.Read(body, read, contentLength - read);
                        if (count <= 0)
                        {
                            break;
                        }
                        read += count;
                    }

                    int question = target.IndexOf('?');
                    string path = question < 0 ? target : target.Substring(0, question);
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    if (question >= 0)
                    {
                        parseForm(target.Substring(question + 1), fields);
                    }
                    parseForm(Encoding.UTF8.GetString(body, 0, read), fields);

                    JsonObject answer = answerPath(Uri.UnescapeDataString(path), fields);
                    int status = answer == null ? 404 : 200;
                    if (answer == null)
                    {
                        answer = Server.error(Server.notServed, "path " + path + " is not served by the stand-in");
                    }
                    Server.write("http <- " + requestLine[0] + " " + path + " codeState " + answer["codeState"]);
                    byte[] content = Encoding.UTF8.GetBytes(answer.ToJsonString());
                    string response = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
                        + "Content-Type: application/json; charset=utf-8\r\n"
                        + "Content-Length: " + content.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(response);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(content, 0, content.Length);
                }
            }
            catch (Exception e)
            {
                Server.write("http: request failed: " + e.Message);
            }
        }

        /// <summary>The request line and headers, up to the blank line.</summary>
        private static string readHead(NetworkStream pStream)
        {
            List<byte> bytes = new List<byte>();
            int value;
            while ((value = pStream.ReadByte()) >= 0)
            {
                bytes.Add((byte)value);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                {
                    return Encoding.ASCII.GetString(bytes.ToArray(), 0, n - 4);
                }
                if (n > 65536)
                {
                    return null;
                }
            }
            return null;
        }

        private static void parseForm(string pText, Dictionary<string, string> pFields)
        {
            foreach (string pair in pText.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int equal = pair.IndexOf('=');
                string key = equal < 0 ? pair : pair.Substring(0, equal);
                string value = equal < 0 ? "" : pair.Substring(equal + 1);
                pFields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
        }

        private static string field(Dictionary<string, string> pFields, string pKey)
        {
            string value;
            return pFields.TryGetValue(pKey, out value) ? value : "";
        }

        /// <summary>The answer of a path (AccountServer/ or TestAccountServer/ actions, AuthServer/*.do), null when unknown.</summary>
        public JsonObject answerPath(string pPath, Dictionary<string, string> pFields)
        {
            string path = pPath.Trim('/');
            while (path.Contains("//"))
            {
                path = path.Replace("//", "/");
            }
            string action = path.Substring(path.LastIndexOf('/') + 1);
            string folder = path.Length > action.Length ? path.Substring(0, path.Length - action.Length - 1) : "";
            folder = folder.Substring(folder.LastIndexOf('/') + 1);

            if (folder == "AuthServer" && action.EndsWith(".do"))
            {
                return certify(pFields);
            }
            if (folder != "AccountServer" && folder != "TestAccountServer")
            {
                return null;
            }
            switch (action)
            {
                case "serverAction!getServerList":
                    return serverList();
                case "startupAction!startup":
                    return new JsonObject { ["codeState"] = Server.ok };
                case "loginAction!accountLogin":
                    return accountLogin(pFields);
                case "registerAction!accountRegister":
                    return accountRegister(pFields);
                case "chooseServerAction!chooseServer":
                    return chooseServer(pFields);
            }
            return null;
        }

        /// <summary>{codeState, serverData[{serverId, identity, name, ip, port, status, type}]}; every entry points at this game socket.</summary>
        private JsonObject serverList()
        {
            JsonArray list = new JsonArray();
            foreach (ServerEntry entry in server.settings.servers)
            {
                list.Add(new JsonObject
                {
                    ["serverId"] = entry.serverId,
                    ["identity"] = entry.identity,
                    ["name"] = entry.name,
                    ["ip"] = server.settings.host,
                    ["port"] = server.socketPort,
                    ["status"] = entry.status,
                    ["type"] = entry.type
                });
            }
            return new JsonObject { ["codeState"] = Server.ok, ["serverData"] = list };
        }

        /// <summary>/AuthServer/*.do {digitalId, serverId, ...} → {codeState 1, username, serverId, ip, port}; on a server
        /// with a queue, first {codeState 2, length, position, aboutSeconds, requestSeconds}, a place nearer at each re-ask.</summary>
        private JsonObject certify(Dictionary<string, string> pFields)
        {
            string account = field(pFields, "digitalId");
            int serverId;
            int.TryParse(field(pFields, "serverId"), out serverId);
            ServerEntry entry = server.findServer(serverId);
            if (account.Length == 0)
            {
                return Server.error(refused, "no account (digitalId) given");
            }
            if (entry == null || entry.status != 1)
            {
                return Server.error(refused, "server " + serverId + " is not open");
            }
            lock (queueAsks)
            {
                string key = account + "@" + serverId;
                int asks;
                queueAsks.TryGetValue(key, out asks);
                if (asks < entry.queue)
                {
                    queueAsks[key] = asks + 1;
                    int position = entry.queue - asks;
                    return new JsonObject
                    {
                        ["codeState"] = 2, ["length"] = entry.queue, ["position"] = position, ["aboutSeconds"] = position * queueSeconds, ["requestSeconds"] = queueSeconds
                    };
                }
                queueAsks.Remove(key);
            }
            return new JsonObject
            {
                ["codeState"] = Server.ok,
                ["username"] = account,
                ["serverId"] = serverId,
                ["ip"] = server.settings.host,
                ["port"] = server.socketPort
            };
        }

        /// <summary>{username, password} → {username, password, accountId}.</summary>
        private JsonObject accountLogin(Dictionary<string, string> pFields)
        {
            string username = field(pFields, "username");
            string password = field(pFields, "password");
            string known;
            lock (accounts)
            {
                if (!accounts.TryGetValue(username, out known) || known != password)
                {
                    return Server.error(Server.failed, "wrong account or password");
                }
                return new JsonObject { ["codeState"] = Server.ok, ["username"] = username, ["password"] = password, ["accountId"] = accountIds[username] };
            }
        }

        /// <summary>{username, password} → {username, password}; a taken username is refused.</summary>
        private JsonObject accountRegister(Dictionary<string, string> pFields)
        {
            string username = field(pFields, "username");
            string password = field(pFields, "password");
            lock (accounts)
            {
                if (username.Length == 0 || accounts.ContainsKey(username))
                {
                    return Server.error(Server.failed, "the account is empty or taken");
                }
                accounts[username] = password;
                accountIds[username] = accountIds.Count + 1;
            }
            return new JsonObject { ["codeState"] = Server.ok, ["username"] = username, ["password"] = password };
        }

        /// <summary>{serverId} → {ip, port}.</summary>
        private JsonObject chooseServer(Dictionary<string, string> pFields)
        {
            return new JsonObject { ["codeState"] = Server.ok, ["ip"] = server.settings.host, ["port"] = server.socketPort };
        }
    }
}
