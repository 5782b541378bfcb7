// Stand-in for the game server: mail beyond the full list (14000 in Player.cs): 14001 the count of new mails,
// 14002 taking a mail's items, 14003 the new mails as updates, 14004 clearing the mails with nothing to take.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class MailCommands
    {
        /// <summary>14001 → {unReadCount}: the mails the client has not yet been sent.</summary>
        [Command(14001)]
        static JsonObject notify(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["unReadCount"] = pSession.player.newMails.Count };
        }

        /// <summary>14002 {mailId} → {itemList: [{itemId, count, itemLevel}]}: takes the mail's items once.</summary>
        [Command(14002)]
        static JsonObject take(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Mail mail = p.mails.Find(m => m.mailId == Session.readLong(pRequest, "mailId"));
            if (mail == null || mail.itemList.Length == 0 || mail.obtained)
            {
                return Server.error(Server.failed, mail == null ? "no such mail" : "nothing to take in this mail");
            }
            mail.obtained = true;
            JsonArray items = new JsonArray();
            System.Collections.Generic.List<int> states = new System.Collections.Generic.List<int>();
            foreach (string entry in mail.itemList.Split(','))
            {
                string[] parts = entry.Split(':');
                int itemId = int.Parse(parts[0]), count = int.Parse(parts[1]);
                int state = p.socialReward(pSession.server, itemId, count);
                if (!states.Contains(state)) states.Add(state);
                items.Add(new JsonObject { ["itemId"] = itemId, ["count"] = count, ["itemLevel"] = 1 });
            }
            Update.pushStates(pSession, PlayerState.servedStates(pSession.server, states));
            return new JsonObject { ["itemList"] = items };
        }

        /// <summary>14003 → {updateMails: [mail with updateState 0]}: the new mails.</summary>
        [Command(14003)]
        static JsonObject update(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray list = new JsonArray();
            foreach (Mail m in p.mails)
            {
                if (p.newMails.Contains(m.mailId))
                {
                    list.Add(new JsonObject
                    {
                        ["updateState"] = 0, ["mailId"] = m.mailId, ["mailType"] = m.mailType, ["funcType"] = m.funcType,
                        ["title"] = m.title, ["content"] = m.content, ["hasItem"] = m.itemList.Length > 0 ? 1 : 0,
                        ["obtainItem"] = m.obtained ? 1 : 0, ["sendTime"] = m.sendTime, ["itemList"] = m.itemList
                    });
                }
            }
            p.newMails.Clear();
            return new JsonObject { ["updateMails"] = list };
        }

        /// <summary>14004 → {}: removes the mails with no items left to take.</summary>
        [Command(14004)]
        static JsonObject clear(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            p.mails.RemoveAll(m => m.itemList.Length == 0 || m.obtained);
            p.newMails.Clear();
            return new JsonObject();
        }
    }
}
