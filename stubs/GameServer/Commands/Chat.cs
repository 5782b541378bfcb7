// Stand-in for the game server: the chat notice (21002); sending chat (21001) is not served, so no message
// is ever new.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Chat
    {
        /// <summary>21002 → {notifyCount}: the new messages since the last look.</summary>
        [Command(21002)]
        static JsonObject notify(Session pSession, JsonObject pRequest)
        {
            if (pSession.player == null)
            {
                return Server.error(Server.failed, "not logged in");
            }
            return new JsonObject { ["notifyCount"] = 0 };
        }
    }
}
