// Stand-in for the game server: one client connection. Each message both ways is a 4-byte big-endian
// length and that many bytes of UTF-8 JSON text; answers go out in request order, pushes after them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public class Session
    {
        public Server server;
        /// <summary>The logged-in player, null before 3000.</summary>
        public PlayerState player;

        private TcpClient client;
        private NetworkStream stream;
        private readonly object sendLock = new object();
        private readonly List<JsonObject> pushes = new List<JsonObject>();

        public Session(Server pServer, TcpClient pClient)
        {
            server = pServer;
            client = pClient;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        /// <summary>Queues a message the server sends on its own, right after the current answer.</summary>
        public void push(int pCmd, JsonObject pFields)
        {
            pFields["cmd"] = pCmd;
            if (!pFields.ContainsKey("codeState"))
            {
                pFields["codeState"] = Server.ok;
            }
            pushes.Add(pFields);
        }

        public void send(JsonObject pMessage)
        {
            byte[] body = Encoding.UTF8.GetBytes(pMessage.ToJsonString());
            byte[] frame = new byte[4 + body.Length];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            lock (sendLock)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }

        public void close()
        {
            client.Close();
        }

        /// <summary>Sends cmd 99 {message} and closes the connection two seconds later, so that the client
        /// shows the message (and goes back to login) before it sees the connection end.</summary>
        public void kick(string pMessage)
        {
            Server.write("game -> 99 kick" + (player != null ? " (" + player.account + ")" : ""));
            player = null;
            try
            {
                send(new JsonObject { ["cmd"] = 99, ["codeState"] = Server.ok, ["message"] = pMessage });
            }
            catch (Exception)
            {
                // the connection is gone already
            }
            System.Threading.Tasks.Task.Delay(2000).ContinueWith(pTask => close());
        }

        public void run()
        {
            try
            {
                byte[] head = new byte[4];
                while (readFully(head))
                {
                    int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (length < 0 || length > 16 * 1024 * 1024)
                    {
                        throw new IOException("bad message length " + length);
                    }
                    byte[] body = new byte[length];
                    if (!readFully(body))
                    {
                        break;
                    }
                    handle(Encoding.UTF8.GetString(body));
                }
            }
            catch (Exception e)
            {
                Server.write("game socket: connection ended: " + e.Message);
            }
            client.Close();
        }

        private void handle(string pText)
        {
            JsonObject request;
            int cmd;
            try
            {
                request = JsonNode.Parse(pText).AsObject();
                cmd = readInt(request, "cmd");
            }
            catch (Exception)
            {
                Server.write("game socket: not a request: " + pText);
                send(Server.error(Server.failed, "not a JSON request with a cmd"));
                return;
            }
            JsonObject answer = server.dispatch(this, cmd, request);
            Server.write("game <- " + cmd + " codeState " + answer["codeState"] + (player != null ? " (" + player.account + ")" : ""));
            send(answer);
            List<JsonObject> queued;
            lock (server.stateLock)
            {
                queued = new List<JsonObject>(pushes);
                pushes.Clear();
            }
            foreach (JsonObject message in queued)
            {
                send(message);
            }
        }

        /// <summary>A request field as int, whether sent as a number or a string; pDefault when absent.</summary>
        public static int readInt(JsonObject pRequest, string pKey, int pDefault = 0)
        {
            JsonNode node = pRequest[pKey];
            if (node == null)
            {
                return pDefault;
            }
            long value;
            if (long.TryParse(node.ToString(), out value))
            {
                return (int)value;
            }
            return (int)double.Parse(node.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static long readLong(JsonObject pRequest, string pKey)
        {
            JsonNode node = pRequest[pKey];
            long value;
            return node != null && long.TryParse(node.ToString(), out value) ? value : 0;
        }

        public static string readString(JsonObject pRequest, string pKey)
        {
            JsonNode node = pRequest[pKey];
            return node == null ? "" : node.ToString();
        }

        private bool readFully(byte[] pBuffer)
        {
            int offset = 0;
            while (offset < pBuffer.Length)
            {
                int count = stream.Read(pBuffer, offset, pBuffer.Length - offset);
                if (count <= 0)
                {
                    return false;
                }
                offset += count;
            }
            return true;
        }
    }
}
