// Stand-in for the game server: the activity checks read on the main map (12000, 12010, 12020, 12070,
// 12080, 12090), from the player's state and data/activity.json; the executions are not served.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Activity
    {
        private static JsonObject notLoggedIn()
        {
            return Server.error(Server.failed, "not logged in");
        }

        private static JsonObject table(Session pSession, string pName)
        {
            return pSession.server.data.table("activity")[pName].AsObject();
        }

        /// <summary>The daily window (at each of openHours, openMinutes long) that holds pNow, or else the next one.</summary>
        public static void dailyWindow(JsonObject pTable, DateTime pNow, out DateTime pStart, out DateTime pEnd)
        {
            int minutes = Session.readInt(pTable, "openMinutes");
            pStart = DateTime.MaxValue;
            pEnd = DateTime.MaxValue;
            for (int day = -1; day <= 1; day++)
            {
                foreach (JsonNode hour in pTable["openHours"].AsArray())
                {
                    DateTime start = pNow.Date.AddDays(day).AddHours((int)hour);
                    if (start.AddMinutes(minutes) > pNow && start < pStart)
                    {
                        pStart = start;
                        pEnd = start.AddMinutes(minutes);
                    }
                }
            }
        }

        public static long millisecondsUntil(DateTime pTime)
        {
            return Math.Max(0, (long)(pTime - DateTime.Now).TotalMilliseconds);
        }

        /// <summary>The milliseconds left of an activity that lasts pDays from the player's start.</summary>
        private static long activityLeft(PlayerState pPlayer, int pDays)
        {
            return Math.Max(0, pPlayer.createdAt + pDays * 86400000L - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        }

        /// <summary>12000 → {state, nextBeginTime, currentEndTime}: 1101 not open, 1102 declared, 1103 open to declare (ms).</summary>
        [Command(12000)]
        static JsonObject declareWarCheck(Session pSession, JsonObject pRequest)
        {
            if (pSession.player == null)
            {
                return notLoggedIn();
            }
            DateTime now = DateTime.Now;
            DateTime start, end;
            dailyWindow(table(pSession, "declareWar"), now, out start, out end);
            if (start > now)
            {
                return new JsonObject { ["state"] = 1101, ["nextBeginTime"] = millisecondsUntil(start) };
            }
            DateTime nextStart, nextEnd;
            dailyWindow(table(pSession, "declareWar"), end, out nextStart, out nextEnd);
            bool declared = pSession.player.declaredWarAt == new DateTimeOffset(start).ToUnixTimeMilliseconds();
            return new JsonObject
            {
                ["state"] = declared ? 1102 : 1103,
                ["nextBeginTime"] = millisecondsUntil(nextStart),
                ["currentEndTime"] = millisecondsUntil(end)
            };
        }

        /// <summary>12010 → {state, currentVisit, maxVisit}: 1113 visits left today, 1111 all done.</summary>
        [Command(12010)]
        static JsonObject visitEmperorCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null)
            {
                return notLoggedIn();
            }
            int max = Session.readInt(table(pSession, "visitEmperor"), "maxVisit");
            return new JsonObject
            {
                ["state"] = p.visitCount < max ? 1113 : 1111,
                ["currentVisit"] = p.visitCount,
                ["maxVisit"] = max
            };
        }

        /// <summary>12020 → {plumwineData: [{level, exp, time}]}: the player's wines.</summary>
        [Command(12020)]
        static JsonObject cookCheck(Session pSession, JsonObject pRequest)
        {
            if (pSession.player == null)
            {
                return notLoggedIn();
            }
            JsonArray list = new JsonArray();
            foreach (Wine wine in pSession.player.wines)
            {
                list.Add(new JsonObject { ["level"] = wine.level, ["exp"] = wine.exp, ["time"] = wine.time });
            }
            return new JsonObject { ["plumwineData"] = list };
        }

        /// <summary>12070 → {times, receiveState}: the login days and whether a day's reward is waiting (1).</summary>
        [Command(12070)]
        static JsonObject cumulationLoginCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null)
            {
                return notLoggedIn();
            }
            int rewards = pSession.server.data.prototypeList(4026, "dailyLoginDataList").Count;
            return new JsonObject
            {
                ["times"] = p.loginDays,
                ["receiveState"] = p.loginRewardsTaken < Math.Min(p.loginDays, rewards) ? 1 : 0
            };
        }

        /// <summary>12080 → {day, curCount, count, cost, golden}: days left, shakes today of the daily count, the cost, own gold.</summary>
        [Command(12080)]
        static JsonObject goldTreeCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null)
            {
                return notLoggedIn();
            }
            JsonObject tree = table(pSession, "goldTree");
            return new JsonObject
            {
                ["day"] = (int)((activityLeft(p, Session.readInt(tree, "days")) + 86399999L) / 86400000L),
                ["curCount"] = p.goldTreeShakes,
                ["count"] = Session.readInt(tree, "dailyCount"),
                ["cost"] = Session.readInt(tree, "cost"),
                ["golden"] = p.gold
            };
        }

        /// <summary>12090 → {openState, endTime (ms left), modeData: [{mode, costType, costCount, leftCount}],
        /// viewData: [{mode, atlas (item type), icon, index}]}.</summary>
        [Command(12090)]
        static JsonObject shootRewardCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null)
            {
                return notLoggedIn();
            }
            JsonObject shoot = table(pSession, "shootReward");
            long left = activityLeft(p, Session.readInt(shoot, "days"));
            JsonArray modes = new JsonArray();
            JsonArray views = new JsonArray();
            JsonArray modeList = shoot["modes"].AsArray();
            for (int i = 0; i < modeList.Count; i++)
            {
                JsonObject mode = modeList[i].AsObject();
                int modeId = Session.readInt(mode, "mode");
                modes.Add(new JsonObject
                {
                    ["mode"] = modeId,
                    ["costType"] = Session.readInt(mode, "costType"),
                    ["costCount"] = Session.readInt(mode, "costCount"),
                    ["leftCount"] = i < p.shootLeft.Length ? p.shootLeft[i] : 0
                });
                int index = 0;
                foreach (JsonNode itemId in mode["rewardItems"].AsArray())
                {
                    JsonObject item = pSession.server.data.find(4006, "itemData", "itemId", (int)itemId);
                    views.Add(new JsonObject
                    {
                        ["mode"] = modeId,
                        ["atlas"] = item == null ? "1" : Session.readInt(item, "type").ToString(),
                        ["icon"] = item == null ? "" : Session.readString(item, "icon"),
                        ["index"] = index++
                    });
                }
            }
            return new JsonObject
            {
                ["openState"] = left > 0 ? 1 : 0,
                ["endTime"] = left,
                ["modeData"] = modes,
                ["viewData"] = views
            };
        }
    }
}
