// Stand-in for the game server's player records: the social area's state (caravans, demand, marry, quiz,
// chat reading, mail news, CD keys) and the reward helper its commands share.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        public string socialToday = "";
        public int caravansLeft;
        public int demandTimes;
        public int demandFreeTimes;
        /// <summary>The demand's open result: its number and multiple, 0 when none.</summary>
        public int demandWin;
        public int demandGifts;
        public int marryTimes;
        public int quizNext;
        public int quizRight;
        public int quizWrong;
        public bool quizRewardTaken;
        /// <summary>How many world chat messages the player has seen.</summary>
        public int chatSeen;
        /// <summary>Mails not yet sent to the client by 14000/14003.</summary>
        public List<long> newMails = new List<long>();
        public List<string> usedCdKeys = new List<string>();

        /// <summary>Starts the social area's daily counts again when the date changed.</summary>
        public void startSocialDay(Server pServer)
        {
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            if (date == socialToday)
            {
                return;
            }
            socialToday = date;
            JsonObject social = pServer.data.table("social");
            caravansLeft = Session.readInt(social["caravan"].AsObject(), "dailyCount");
            demandTimes = Session.readInt(social["demand"].AsObject(), "dailyTimes");
            demandFreeTimes = Session.readInt(social["demand"].AsObject(), "freeTimes");
            marryTimes = Session.readInt(social["marry"].AsObject(), "dailyTimes");
            quizNext = quizRight = quizWrong = 0;
            quizRewardTaken = false;
        }

        /// <summary>Gives an item of the item table (silver 1, gold 2, heroes, souls, equipment, skills, others) and
        /// returns the update state the client must re-read.</summary>
        public int socialReward(Server pServer, int pItemId, int pCount)
        {
            JsonObject item = pServer.data.find(4006, "itemData", "itemId", pItemId);
            int type = item == null ? 9 : Session.readInt(item, "type");
            int proId = item == null ? 0 : Session.readInt(item, "proId");
            if (pItemId == 1 || pItemId == 2)
            {
                if (pItemId == 1) silver += pCount; else gold += pCount;
                return Update.playerState;
            }
            for (int i = 0; i < pCount && (type == 7 || type == 6 || type == 4); i++)
            {
                if (type == 7) addHero(pServer, proId);
                else if (type == 6) equips.Add(new Equip { id = newId(), equipId = proId });
                else skills.Add(new HeroSkill { id = newId(), skillId = proId });
            }
            if (type == 8)
            {
                souls.TryGetValue(proId, out int count);
                souls[proId] = count + pCount;
                return 5;
            }
            if (type == 7 || type == 6 || type == 4)
            {
                return type == 7 ? Update.heroState : type == 6 ? Update.equipmentState : Update.skillState;
            }
            addItem(pItemId, pCount);
            return Update.itemState;
        }

        /// <summary>Gives the rewards [{itemId, count}] and queues 8007 {getItemData} and the refresh push.</summary>
        public void socialRewards(Session pSession, JsonArray pItems, bool pSendNow = false)
        {
            JsonArray got = new JsonArray();
            List<int> states = new List<int>();
            foreach (JsonNode node in pItems)
            {
                int itemId = Session.readInt(node.AsObject(), "itemId");
                int count = Session.readInt(node.AsObject(), "count");
                int state = socialReward(pSession.server, itemId, count);
                if (!states.Contains(state)) states.Add(state);
                got.Add(new JsonObject { ["itemId"] = itemId, ["count"] = count, ["itemLevel"] = 1 });
            }
            JsonObject message = new JsonObject { ["getItemData"] = got };
            if (pSendNow)
            {
                message["cmd"] = 8007;
                message["codeState"] = Server.ok;
                pSession.send(message);
            }
            else
            {
                pSession.push(8007, message);
            }
            Update.pushStates(pSession, servedStates(pSession.server, states));
        }

        /// <summary>The states whose update command (souls 13004, items 13005) the server serves; the others always are.</summary>
        public static int[] servedStates(Server pServer, List<int> pStates)
        {
            return pStates.FindAll(s => (s != 5 || pServer.commands.ContainsKey(13004)) && (s != Update.itemState || pServer.commands.ContainsKey(13005))).ToArray();
        }

        /// <summary>A mail to the player, with items [{itemId, count}] to take ("itemId:count,..."), told by 14001.</summary>
        public void sendMail(Session pSession, string pTitle, string pContent, JsonArray pItems)
        {
            List<string> list = new List<string>();
            foreach (JsonNode node in pItems)
            {
                list.Add(Session.readInt(node.AsObject(), "itemId") + ":" + Session.readInt(node.AsObject(), "count"));
            }
            Mail mail = new Mail { mailId = newId(), title = pTitle, content = pContent, itemList = string.Join(",", list), sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            mails.Insert(0, mail);
            newMails.Add(mail.mailId);
            pSession.push(14001, new JsonObject { ["unReadCount"] = newMails.Count });
        }
    }
}
