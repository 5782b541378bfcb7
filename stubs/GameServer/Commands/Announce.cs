// Stand-in for the game server: the announcement board (push 15100 {billboardData} on entering the game, with
// the system notice push 15001) and the scrolling notices (15000 {noticeList}), from data/social.json.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Announce
    {
        /// <summary>Queues 15100, the board the main map shows first, and 15001 {content}, the newest notice.</summary>
        public static void pushBoard(Session pSession)
        {
            JsonObject social = pSession.server.data.table("social");
            pSession.push(15100, new JsonObject { ["billboardData"] = social["announcements"].DeepClone() });
            pSession.push(15001, new JsonObject { ["content"] = social["notices"][0].DeepClone() });
        }

        /// <summary>15000 → {noticeList: [text]}.</summary>
        [Command(15000)]
        static JsonObject notices(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["noticeList"] = pSession.server.data.table("social")["notices"].DeepClone() };
        }
    }
}
