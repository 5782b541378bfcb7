// Stand-in for the game server: the activity checks read on the main map (12000, 12010, 12020, 12070,
// 12080, 12090) and the social activities' executions (12001, 12011, 12012, 12021, 12081-12084, 12091,
// 12100, 12101, 12110), from the player's state and data/activity.json, data/social.json.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Activity
    {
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
            DateTime now = DateTime.Now;
            DateTime start, end;
            dailyWindow(table(pSession, "declareWar"), now, out start, out end);
            Caravan.push(pSession);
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
    
        private static JsonObject social(Session pSession, string pName)
        {
            return pSession.server.data.table("social")[pName].AsObject();
        }

        private static readonly Random random = new Random();

        /// <summary>12001 → as 12000: declares war in the open window (1102 after), else an error.</summary>
        [Command(12001)]
        static JsonObject declareWar(Session pSession, JsonObject pRequest)
        {
            DateTime start, end;
            dailyWindow(table(pSession, "declareWar"), DateTime.Now, out start, out end);
            long startMs = new DateTimeOffset(start).ToUnixTimeMilliseconds();
            if (start > DateTime.Now || pSession.player.declaredWarAt == startMs)
            {
                return Server.error(Server.failed, "no war to declare now");
            }
            pSession.player.declaredWarAt = startMs;
            return declareWarCheck(pSession, pRequest);
        }

        /// <summary>12012 → as 12010: one visit more, which restores energy (push 1000). Then 13000 [0].</summary>
        [Command(12012)]
        static JsonObject visitEmperor(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p.visitCount >= Session.readInt(table(pSession, "visitEmperor"), "maxVisit"))
            {
                return Server.error(Server.failed, "no visit left today");
            }
            p.visitCount++;
            p.energy += Session.readInt(social(pSession, "visitEmperor"), "energy");
            pSession.push(1000, new JsonObject { ["jl"] = p.order, ["tl"] = p.energy, ["lastRecover"] = p.lastRecover });
            Update.pushStates(pSession, Update.playerState);
            return visitEmperorCheck(pSession, pRequest);
        }

        /// <summary>12011: retrieves missed visits; none are ever missed here (no state 1112), so an error.</summary>
        [Command(12011)]
        static JsonObject retrieveVisit(Session pSession, JsonObject pRequest)
        {
            return Server.error(Server.failed, "no missed visit to retrieve");
        }

        /// <summary>12021 {heroId, level, mode} → as 12020: a wine of that level gives its exp (mode times) to the hero.</summary>
        [Command(12021)]
        static JsonObject cook(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p.findHero(Session.readInt(pRequest, "heroId"));
            Wine wine = p.wines.Find(w => w.level == Session.readInt(pRequest, "level"));
            if (hero == null || wine == null)
            {
                return Server.error(Server.failed, "no such hero or wine");
            }
            int gain = wine.exp * Math.Max(1, Session.readInt(pRequest, "mode", 1));
            p.addExp(pSession.server, hero, gain);
            p.wines.Remove(wine);
            Update.pushStates(pSession, Update.heroState);
            return cookCheck(pSession, pRequest);
        }

        /// <summary>12081 → 12080's fields and {reward}: one shake for the cost gives back gold.</summary>
        [Command(12081)]
        static JsonObject shakeTree(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject tree = table(pSession, "goldTree");
            int cost = Session.readInt(tree, "cost");
            if (p.goldTreeShakes >= Session.readInt(tree, "dailyCount"))
            {
                return Server.error(Server.failed, "no shake left today");
            }
            if (p.gold < cost)
            {
                return Server.error(Server.failed, "not enough gold");
            }
            int reward = cost * random.Next(1, 4);
            p.gold += reward - cost;
            p.goldTreeShakes++;
            Update.pushStates(pSession, Update.playerState);
            JsonObject answer = goldTreeCheck(pSession, pRequest);
            answer["reward"] = reward;
            return answer;
        }

        private static JsonObject demandResult(PlayerState p, JsonObject pDemand)
        {
            return new JsonObject
            {
                ["askTimes"] = p.demandTimes,
                ["free_times"] = p.demandFreeTimes,
                ["cost"] = Session.readInt(pDemand, "cost"),
                ["win"] = p.demandWin,
                ["gifts"] = p.demandGifts,
                ["rewards"] = Session.readInt(pDemand, "contribution")
            };
        }

        /// <summary>Rolls the demand's number and multiple, not yet paid.</summary>
        private static JsonObject rollDemand(PlayerState p, JsonObject pDemand)
        {
            p.demandWin = random.Next(1, 10);
            p.demandGifts = random.Next(1, 4);
            return demandResult(p, pDemand);
        }

        /// <summary>12082 → {type (1 = a result open), askTimes, nextLevel, nextTimes} and the open result.</summary>
        [Command(12082)]
        static JsonObject demandCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            p.startSocialDay(pSession.server);
            JsonObject answer = demandResult(p, social(pSession, "demand"));
            answer["type"] = p.demandWin > 0 ? 1 : 0;
            answer["nextLevel"] = 0;
            answer["nextTimes"] = 0;
            return answer;
        }

        /// <summary>12083: the open result is paid (the contribution times the multiple, push 1001) and closed.</summary>
        [Command(12083)]
        static JsonObject demand(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject d = social(pSession, "demand");
            if (p.demandWin == 0)
            {
                return Server.error(Server.failed, "no demand result to take");
            }
            p.jungong += Session.readInt(d, "contribution") * p.demandGifts;
            pSession.push(1001, new JsonObject { ["militaryExploit"] = p.jungong, ["militaryExploitLastRecoverTime"] = 0 });
            JsonObject answer = demandResult(p, d);
            p.demandWin = 0;
            p.demandGifts = 0;
            return answer;
        }

        /// <summary>12084: rolls a result: a demand (one of the day's times, from level minLevel) when none is open,
        /// else a change of the open one, free or for the cost in gold.</summary>
        [Command(12084)]
        static JsonObject demandChange(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            p.startSocialDay(pSession.server);
            JsonObject d = social(pSession, "demand");
            if (p.demandWin == 0)
            {
                if (p.level < Session.readInt(d, "minLevel") || p.demandTimes <= 0)
                {
                    return Server.error(Server.failed, p.demandTimes <= 0 ? "no demand left today" : "level too low");
                }
                p.demandTimes--;
            }
            else if (p.demandFreeTimes > 0)
            {
                p.demandFreeTimes--;
            }
            else if (p.gold < Session.readInt(d, "cost"))
            {
                return Server.error(Server.failed, "not enough gold");
            }
            else
            {
                p.gold -= Session.readInt(d, "cost");
                Update.pushStates(pSession, Update.playerState);
            }
            return rollDemand(p, d);
        }

        /// <summary>12101 → {times, nextLevel, nextTimes, doubledcost, killcost}.</summary>
        [Command(12101)]
        static JsonObject marryCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            p.startSocialDay(pSession.server);
            JsonObject m = social(pSession, "marry");
            return new JsonObject
            {
                ["times"] = p.marryTimes,
                ["nextLevel"] = 0,
                ["nextTimes"] = 0,
                ["doubledcost"] = Session.readInt(m, "doubledCost"),
                ["killcost"] = Session.readInt(m, "killCost")
            };
        }

        /// <summary>12100 {ids (skills paid), doubled, kill} → {times, result (1 right), addPoint, cosumeIds}: a guess
        /// (sure when killed for killCost per skill) gives the paid skills' recycle value ×2, ×4 when doubled for
        /// doubledCost per skill; nothing paid is refused.</summary>
        [Command(12100)]
        static JsonObject marry(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            p.startSocialDay(pSession.server);
            JsonObject m = social(pSession, "marry");
            bool doubled = Session.readString(pRequest, "doubled") == "true" || Session.readString(pRequest, "doubled") == "1";
            bool kill = Session.readString(pRequest, "kill") == "true" || Session.readString(pRequest, "kill") == "1";
            JsonArray ids = pRequest["ids"] as JsonArray ?? new JsonArray();
            int cost = ((doubled ? Session.readInt(m, "doubledCost") : 0) + (kill ? Session.readInt(m, "killCost") : 0)) * ids.Count;
            int value = 0;
            List<HeroSkill> paid = new List<HeroSkill>();
            foreach (JsonNode id in ids)
            {
                HeroSkill skill = p.skills.Find(s => s.id == (long)id && s.heroId == 0);
                if (skill == null)
                {
                    return Server.error(Server.failed, "no such free skill " + id);
                }
                paid.Add(skill);
                JsonObject row = Skill.level(pSession, skill, skill.grade);
                value += row == null ? 0 : Session.readInt(row, "recyclReturn");
            }
            if (paid.Count == 0)
            {
                return Server.error(Server.failed, "no skill paid");
            }
            if (p.marryTimes <= 0 || p.gold < cost)
            {
                return Server.error(Server.failed, p.marryTimes <= 0 ? "no marriage left today" : "not enough gold");
            }
            p.marryTimes--;
            p.gold -= cost;
            p.removeSkills(paid.Contains);
            bool right = kill || random.Next(2) == 0;
            int points = right ? value * (doubled ? 4 : 2) : 0;
            p.skillPoint += points;
            Update.pushStates(pSession, Update.playerState, Update.skillState);
            return new JsonObject { ["times"] = p.marryTimes, ["result"] = right ? 1 : 0, ["addPoint"] = points, ["cosumeIds"] = ids.DeepClone() };
        }

        /// <summary>12091 {mode} → {}: one draw for its cost; the prize (8007) goes out before the answer.</summary>
        [Command(12091)]
        static JsonObject shoot(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int index = Session.readInt(pRequest, "mode") - 1;
            JsonArray modes = table(pSession, "shootReward")["modes"].AsArray();
            if (index < 0 || index >= modes.Count || p.shootLeft[index] <= 0)
            {
                return Server.error(Server.failed, "no draw left in this mode");
            }
            JsonObject mode = modes[index].AsObject();
            int cost = Session.readInt(mode, "costCount");
            bool silver = Session.readInt(mode, "costType") == 1;
            if ((silver ? p.silver : p.gold) < cost)
            {
                return Server.error(Server.failed, silver ? "not enough silver" : "not enough gold");
            }
            if (silver) p.silver -= cost; else p.gold -= cost;
            p.shootLeft[index]--;
            JsonArray items = mode["rewardItems"].AsArray();
            int itemId = (int)items[random.Next(items.Count)];
            p.socialRewards(pSession, new JsonArray { new JsonObject { ["itemId"] = itemId, ["count"] = itemId <= 2 ? 100 : 1 } }, true);
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject();
        }

        /// <summary>12110 → {title, content, subcontents: [{subcontent, items: [{itemId, itemtype, count}]}]}: the prize pool.</summary>
        [Command(12110)]
        static JsonObject prizePool(Session pSession, JsonObject pRequest)
        {
            JsonObject t = social(pSession, "tipMessage");
            return new JsonObject { ["title"] = t["title"].DeepClone(), ["content"] = t["content"].DeepClone(), ["subcontents"] = t["pools"].DeepClone() };
        }
    }
}
