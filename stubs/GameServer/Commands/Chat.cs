// Stand-in for the game server: chat (21000 the messages not yet seen, 21001 sending, 21002 the count of new
// ones), kept per server in memory; a personal message reaches its sender and receiver only.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Chat
    {
        /// <summary>Each server's messages, as 21000 sends them, with the receiver's player id (0 = everyone).</summary>
        private static readonly ConditionalWeakTable<Server, List<(long receiver, long sender, JsonObject item)>> messages = new ConditionalWeakTable<Server, List<(long, long, JsonObject)>>();

        private static List<JsonObject> unseen(Session pSession)
        {
            List<JsonObject> list = new List<JsonObject>();
            List<(long receiver, long sender, JsonObject item)> all = messages.GetOrCreateValue(pSession.server);
            for (int i = pSession.player.chatSeen; i < all.Count; i++)
            {
                if (all[i].receiver == 0 || all[i].receiver == pSession.player.playerId || all[i].sender == pSession.player.playerId)
                {
                    list.Add(all[i].item);
                }
            }
            return list;
        }

        /// <summary>21002 → {notifyCount}: the new messages since the last look.</summary>
        [Command(21002)]
        static JsonObject notify(Session pSession, JsonObject pRequest)
        {
            lock (messages)
            {
                return new JsonObject { ["notifyCount"] = unseen(pSession).Count };
            }
        }

        /// <summary>21000 → {chatDataList: [{senderId, senderName, vipLevel, chatChannel, content, time, receiverId, receiverName}]}: the new ones.</summary>
        [Command(21000)]
        static JsonObject list(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            lock (messages)
            {
                foreach (JsonObject item in unseen(pSession))
                {
                    list.Add(item.DeepClone());
                }
                pSession.player.chatSeen = messages.GetOrCreateValue(pSession.server).Count;
            }
            return new JsonObject { ["chatDataList"] = list };
        }

        /// <summary>21001 {chatChannel, content, receiverId} → {}: sends a world (2) or personal (3) message; the
        /// sender's list (21000) follows.</summary>
        [Command(21001)]
        static JsonObject send(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int channel = Session.readInt(pRequest, "chatChannel");
            string content = Session.readString(pRequest, "content");
            long receiver = channel == 3 ? Session.readLong(pRequest, "receiverId") : 0;
            PlayerState to = null;
            lock (pSession.server.stateLock)
            {
                foreach (PlayerState other in pSession.server.players.Values)
                {
                    if (other.playerId == receiver) to = other;
                }
            }
            if (content.Length == 0 || content.Length > 140 || (channel != 2 && channel != 3) || (channel == 3 && to == null))
            {
                return Server.error(Server.failed, channel == 3 && to == null ? "no such player" : "bad chat message");
            }
            JsonObject item = new JsonObject
            {
                ["senderId"] = p.playerId, ["senderName"] = p.name, ["vipLevel"] = p.vipLevel, ["chatChannel"] = channel,
                ["content"] = content, ["time"] = DateTime.Now.ToString("HH:mm"), ["receiverId"] = receiver, ["receiverName"] = to == null ? "" : to.name
            };
            lock (messages)
            {
                messages.GetOrCreateValue(pSession.server).Add((receiver, p.playerId, item));
            }
            pSession.push(21000, list(pSession, pRequest));
            return new JsonObject();
        }
    }
}
