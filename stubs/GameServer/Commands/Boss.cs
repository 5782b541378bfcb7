// Stand-in for the game server: the world boss (23000 check, 23010 fight state, 2005 fight and the push 2904, 23011
// damage ranking, 23012 inspire, 23001/23002 the rankings of the recent windows, 23003-23005 the token shop), from
// the daily open times, the boss and the shop of data/boss.json. One boss per open window and server: its health,
// each player's damage and tokens, inspire and revive wait.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Boss
    {
        public class Fight
        {
            public long id;
            public DateTime window;
            public long hp;
            /// <summary>who fell this window's boss (0 = nobody yet)</summary>
            public long killerId;
            /// <summary>player id → boss tokens won this window</summary>
            public readonly Dictionary<long, int> tokens = new Dictionary<long, int>();
            public string killerName = "";
            public int killerTokens;
            /// <summary>player id → damage, in the order they first hit</summary>
            public readonly Dictionary<long, long> damage = new Dictionary<long, long>();
            public readonly Dictionary<long, string> names = new Dictionary<long, string>();
            public readonly HashSet<long> inspired = new HashSet<long>();
            /// <summary>player id → when (unix ms) the player may fight again</summary>
            public readonly Dictionary<long, long> reviveAt = new Dictionary<long, long>();
            public readonly List<JsonObject> latest = new List<JsonObject>();
        }

        private static readonly ConditionalWeakTable<Server, Fight> fights = new ConditionalWeakTable<Server, Fight>();
        // per server: the fights of the windows so far, oldest first
        private static readonly ConditionalWeakTable<Server, List<Fight>> history = new ConditionalWeakTable<Server, List<Fight>>();

        /// <summary>The fight of the current (or next) window, a new one when the window changed.</summary>
        public static Fight fight(Server pServer, out DateTime pStart, out DateTime pEnd)
        {
            JsonObject boss = pServer.data.table("boss");
            Activity.dailyWindow(boss, DateTime.Now, out pStart, out pEnd);
            Fight f = fights.GetValue(pServer, s => new Fight());
            if (f.window != pStart && pStart <= DateTime.Now)
            {
                Fight old = f;
                List<Fight> past = history.GetValue(pServer, s => new List<Fight>());
                f = new Fight { id = past.Count + 1, window = pStart, hp = Session.readInt(boss, "totalHp"), killerName = old.killerName, killerTokens = old.killerTokens };
                past.Add(f);
                fights.AddOrUpdate(pServer, f);
            }
            return f;
        }

        /// <summary>23000 → open: {activityState 1, modeId, bossName, leftEndTime}; closed: {activityState 0,
        /// leftOpenTime, killerName, killerTokenCount} (times in ms).</summary>
        [Command(23000)]
        static JsonObject check(Session pSession, JsonObject pRequest)
        {
            JsonObject boss = pSession.server.data.table("boss");
            DateTime start, end;
            Fight f = fight(pSession.server, out start, out end);
            if (start > DateTime.Now)
            {
                return new JsonObject
                {
                    ["activityState"] = 0,
                    ["leftOpenTime"] = Activity.millisecondsUntil(start),
                    ["killerName"] = f.killerName,
                    ["killerTokenCount"] = f.killerTokens
                };
            }
            return new JsonObject
            {
                ["activityState"] = 1,
                ["modeId"] = Session.readInt(boss, "modelId"),
                ["bossName"] = Session.readString(boss, "name"),
                ["leftEndTime"] = Activity.millisecondsUntil(end)
            };
        }
    
        private static JsonObject closed()
        {
            return Server.error(Server.failed, "the boss is not here now");
        }

        private static JsonObject inspireData(JsonObject pBoss, Fight pFight, long pPlayerId)
        {
            JsonObject inspire = pBoss["inspire"].AsObject();
            return new JsonObject
            {
                ["effectPer"] = Session.readInt(inspire, "effectPer"),
                ["costGolden"] = Session.readInt(inspire, "costGolden"),
                ["ableInspire"] = pFight.inspired.Contains(pPlayerId) ? 1 : 0
            };
        }

        /// <summary>23010 → {leftTime, bossData, inspireData, reviveData, latestBattleData}: the boss's health,
        /// the player's inspire and revive wait, the last fights.</summary>
        [Command(23010)]
        static JsonObject fightDetail(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject boss = pSession.server.data.table("boss");
            DateTime start, end;
            Fight f = fight(pSession.server, out start, out end);
            if (start > DateTime.Now)
            {
                return closed();
            }
            long wait;
            f.reviveAt.TryGetValue(p.playerId, out wait);
            JsonObject revive = boss["revive"].AsObject();
            JsonArray latest = new JsonArray();
            foreach (JsonObject battle in f.latest)
            {
                latest.Add(battle.DeepClone());
            }
            return new JsonObject
            {
                ["leftTime"] = Activity.millisecondsUntil(end),
                ["bossData"] = new JsonObject
                {
                    ["modeId"] = Session.readInt(boss, "modelId"), ["bossName"] = Session.readString(boss, "name"),
                    ["bossLevel"] = Session.readInt(boss, "level"), ["currentHp"] = f.hp, ["totalHp"] = Session.readInt(boss, "totalHp"),
                    ["furyHp"] = Session.readInt(boss, "totalHp") / 5
                },
                ["inspireData"] = inspireData(boss, f, p.playerId),
                ["reviveData"] = new JsonObject
                {
                    ["effectPer"] = Session.readInt(revive, "effectPer"), ["costGolden"] = Session.readInt(revive, "costGolden"),
                    ["reviveLeftTime"] = Math.Max(0, wait - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()),
                    ["maxReviveTime"] = Session.readInt(revive, "seconds") * 1000
                },
                ["latestBattleData"] = latest
            };
        }

        /// <summary>2005 → {} and the push 2904: the whole army strikes the boss once with the boss skill (the army's
        /// attack times damageFactor, raised by the inspire), and the boss fells the army. The damage counts for the
        /// ranking and gives boss tokens (damagePerToken); the last blow makes the player the killer. The player
        /// waits revive.seconds before the next fight. Then 13000 [0].</summary>
        [Command(2005)]
        static JsonObject battle(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject boss = pSession.server.data.table("boss");
            DateTime start, end;
            Fight f = fight(pSession.server, out start, out end);
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long wait;
            f.reviveAt.TryGetValue(p.playerId, out wait);
            if (start > DateTime.Now || f.hp <= 0)
            {
                return closed();
            }
            if (wait > now)
            {
                return Server.error(Server.failed, "the army is not back yet");
            }
            List<Fighter> heroes = Battle.army(pSession.server, p);
            long attack = 0;
            JsonArray attackers = new JsonArray();
            foreach (Fighter h in heroes)
            {
                attack += h.ap;
                attackers.Add(h.id);
            }
            int inspire = f.inspired.Contains(p.playerId) ? Session.readInt(boss["inspire"].AsObject(), "effectPer") : 0;
            long hurt = Math.Min(f.hp, attack * Session.readInt(boss, "damageFactor") * (100 + inspire) / 100);
            f.hp -= hurt;
            long total;
            f.damage.TryGetValue(p.playerId, out total);
            f.damage[p.playerId] = total + hurt;
            f.names[p.playerId] = p.name;
            f.reviveAt[p.playerId] = now + Session.readInt(boss["revive"].AsObject(), "seconds") * 1000L;
            f.latest.Insert(0, new JsonObject { ["time"] = now, ["playerId"] = p.playerId, ["nickname"] = p.name, ["damage"] = hurt });
            int tokens = (int)(hurt / Session.readInt(boss, "damagePerToken"));
            p.beastToken += tokens;
            int had;
            f.tokens.TryGetValue(p.playerId, out had);
            f.tokens[p.playerId] = had + tokens;
            if (f.hp <= 0)
            {
                f.killerId = p.playerId;
                f.killerName = p.name;
                f.killerTokens = tokens;
            }
            const long bossId = 990000;
            Fighter figure = new Fighter { id = bossId, modelId = Session.readInt(boss, "modelId"), name = Session.readString(boss, "name"), level = Session.readInt(boss, "level"), hp = (int)Math.Min(int.MaxValue, f.hp + hurt), totalHp = Session.readInt(boss, "totalHp") };
            JsonObject detail = new JsonObject
            {
                ["iswin"] = f.hp <= 0 ? 1 : 0,
                ["heros"] = Battle.fighterList(heroes),
                ["enemys"] = Battle.fighterList(new List<Fighter> { figure })
            };
            detail["rounds"] = new JsonArray
            {
                new JsonObject
                {
                    ["round"] = 0, ["flag"] = 0, ["heros"] = new JsonArray(), ["enemys"] = new JsonArray(),
                    ["actions"] = new JsonArray
                    {
                        new JsonObject
                        {
                            ["attackIds"] = attackers, ["targetId"] = bossId, ["skillId"] = Session.readInt(boss, "skillId"),
                            ["hurts"] = new JsonArray { new JsonObject { ["hurtId"] = bossId, ["hurt"] = hurt, ["die"] = f.hp <= 0 ? 1 : 0, ["baoji"] = 0, ["jizhong"] = 1, ["gedang"] = 0 } }
                        }
                    }
                }
            };
            pSession.push(2904, detail);
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject();
        }

        /// <summary>23011 → {totalDamage, playerDamage, damageRank}: the damage done to this window's boss, most first.</summary>
        [Command(23011)]
        static JsonObject damageRank(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            DateTime start, end;
            Fight f = fight(pSession.server, out start, out end);
            List<KeyValuePair<long, long>> list = new List<KeyValuePair<long, long>>(f.damage);
            list.Sort((a, b) => b.Value.CompareTo(a.Value));
            JsonArray rank = new JsonArray();
            long all = 0;
            for (int i = 0; i < list.Count; i++)
            {
                all += list[i].Value;
                rank.Add(new JsonObject { ["rank"] = i + 1, ["name"] = f.names[list[i].Key], ["damage"] = list[i].Value });
            }
            long mine;
            f.damage.TryGetValue(p.playerId, out mine);
            return new JsonObject { ["totalDamage"] = all, ["playerDamage"] = mine, ["damageRank"] = rank };
        }

        /// <summary>23012 → the inspire state: the player's next fights hit harder for its gold cost, once a window.</summary>
        [Command(23012)]
        static JsonObject inspire(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject boss = pSession.server.data.table("boss");
            DateTime start, end;
            Fight f = fight(pSession.server, out start, out end);
            int cost = Session.readInt(boss["inspire"].AsObject(), "costGolden");
            if (start > DateTime.Now)
            {
                return closed();
            }
            if (f.inspired.Contains(p.playerId))
            {
                return Server.error(Server.failed, "already inspired");
            }
            if (p.gold < cost)
            {
                return Server.error(Server.failed, "not enough gold");
            }
            p.gold -= cost;
            f.inspired.Add(p.playerId);
            Update.pushStates(pSession, Update.playerState);
            return inspireData(boss, f, p.playerId);
        }

        /// <summary>23001 → {latestPkids}: the ids of the last windows' fights (recentRanks of them).</summary>
        [Command(23001)]
        static JsonObject recentRanks(Session pSession, JsonObject pRequest)
        {
            List<Fight> past = history.GetValue(pSession.server, s => new List<Fight>());
            JsonArray ids = new JsonArray();
            for (int i = Math.Max(0, past.Count - Session.readInt(pSession.server.data.table("boss"), "recentRanks")); i < past.Count; i++)
            {
                ids.Add(past[i].id);
            }
            return new JsonObject { ["latestPkids"] = ids };
        }

        /// <summary>23002 {pkid} → the ranking of that window's fight: each player's damage and tokens, most damage
        /// first, the killer, and the asking player's place.</summary>
        [Command(23002)]
        static JsonObject playerRank(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            long id = Session.readInt(pRequest, "pkid");
            Fight f = history.GetValue(pSession.server, s => new List<Fight>()).Find(x => x.id == id);
            if (f == null)
            {
                return Server.error(Server.failed, "no such ranking");
            }
            List<KeyValuePair<long, long>> list = new List<KeyValuePair<long, long>>(f.damage);
            list.Sort((a, b) => b.Value.CompareTo(a.Value));
            JsonArray records = new JsonArray();
            JsonObject killer = new JsonObject { ["isKilled"] = 0 };
            JsonObject mine = new JsonObject { ["isJoin"] = 0 };
            long all = 0;
            for (int i = 0; i < list.Count; i++)
            {
                all += list[i].Value;
                int tokens;
                f.tokens.TryGetValue(list[i].Key, out tokens);
                JsonObject record = new JsonObject { ["rank"] = i + 1, ["name"] = f.names[list[i].Key], ["damage"] = list[i].Value, ["tokenCount"] = tokens };
                records.Add(record);
                if (list[i].Key == f.killerId)
                {
                    killer = (JsonObject)record.DeepClone();
                    killer["isKilled"] = 1;
                }
                if (list[i].Key == p.playerId)
                {
                    mine = (JsonObject)record.DeepClone();
                    mine["isJoin"] = 1;
                    mine["jungongCount"] = 0;
                }
            }
            return new JsonObject
            {
                ["pkid"] = f.id, ["rankDate"] = f.window.ToString("yyyy-MM-dd HH:mm"), ["comingOrder"] = f.id,
                ["totalHp"] = Session.readInt(pSession.server.data.table("boss"), "totalHp"), ["totalDamage"] = all,
                ["rankRecords"] = records, ["killerData"] = killer, ["playerData"] = mine
            };
        }

        private static JsonObject goods(Session pSession, int pId)
        {
            foreach (JsonNode node in pSession.server.data.table("boss")["tokenShop"].AsArray())
            {
                if (Session.readInt(node.AsObject(), "beastItemId") == pId)
                {
                    return node.AsObject();
                }
            }
            return null;
        }

        /// <summary>23003 → {beastItemData}: the goods of the token shop.</summary>
        [Command(23003)]
        static JsonObject tokenShop(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["beastItemData"] = pSession.server.data.table("boss")["tokenShop"].DeepClone() };
        }

        /// <summary>23004 {beastItemId} → {beastItemId, itemInfo}: what the goods give and cost.</summary>
        [Command(23004)]
        static JsonObject tokenGoodsDetail(Session pSession, JsonObject pRequest)
        {
            JsonObject g = goods(pSession, Session.readInt(pRequest, "beastItemId"));
            if (g == null)
            {
                return Server.error(Server.failed, "no such goods");
            }
            return new JsonObject
            {
                ["beastItemId"] = Session.readInt(g, "beastItemId"),
                ["itemInfo"] = new JsonArray("x" + Session.readInt(g, "itemCount"), Session.readInt(g, "tokenPrice") + " tokens")
            };
        }

        /// <summary>23005 {beastItemId} → {}: the goods bought for their tokens (not enough tokens is an error), given
        /// with 8007; then 13000 [0, ...].</summary>
        [Command(23005)]
        static JsonObject buyTokenGoods(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject g = goods(pSession, Session.readInt(pRequest, "beastItemId"));
            if (p == null || g == null)
            {
                return Server.error(Server.failed, "no such goods");
            }
            int price = Session.readInt(g, "tokenPrice");
            if (p.beastToken < price)
            {
                return Server.error(Server.failed, "not enough boss tokens");
            }
            p.beastToken -= price;
            p.socialRewards(pSession, new JsonArray(new JsonObject { ["itemId"] = Session.readInt(g, "itemId"), ["count"] = Session.readInt(g, "itemCount") }));
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject();
        }
    }
}
