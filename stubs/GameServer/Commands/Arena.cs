// Stand-in for the game server: the arena (10000 list, 2003 fight, then the push 2903 with the fight). The ladder
// holds the rivals of data/arena.json (ids 1..n, ranked first in their order) and the players, each placed last when
// first listed; a won challenge of a better-ranked opponent swaps the two places.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Arena
    {
        // per server: the ladder, best first (rival ids are their small data ids, players their playerId)
        private static readonly ConditionalWeakTable<Server, List<long>> ladders = new ConditionalWeakTable<Server, List<long>>();

        public static List<long> ladder(Server pServer)
        {
            return ladders.GetValue(pServer, s =>
            {
                List<long> list = new List<long>();
                foreach (JsonNode rival in s.data.table("arena")["rivals"].AsArray())
                {
                    list.Add(Session.readInt(rival.AsObject(), "id"));
                }
                return list;
            });
        }

        private static JsonObject rival(Server pServer, long pId)
        {
            foreach (JsonNode node in pServer.data.table("arena")["rivals"].AsArray())
            {
                if (Session.readInt(node.AsObject(), "id") == pId)
                {
                    return node.AsObject();
                }
            }
            return null;
        }

        private static PlayerState player(Server pServer, long pId)
        {
            foreach (PlayerState p in pServer.players.Values)
            {
                if (p.playerId == pId)
                {
                    return p;
                }
            }
            return null;
        }

        private static JsonObject entry(Server pServer, List<long> pLadder, int pIndex)
        {
            long id = pLadder[pIndex];
            JsonObject r = rival(pServer, id);
            PlayerState p = r == null ? player(pServer, id) : null;
            return new JsonObject
            {
                ["objId"] = id,
                ["objName"] = r != null ? Session.readString(r, "name") : p.name,
                ["ranking"] = pIndex + 1,
                ["level"] = r != null ? Session.readInt(r, "level") : p.level,
                ["avatar"] = r != null ? Session.readString(r, "avatar") : "hero_" + p.roleHeroId,
                ["winStreak"] = p != null ? p.arenaWinStreak : 0,
                ["loseStreak"] = p != null ? p.arenaLoseStreak : 0
            };
        }

        /// <summary>10000 → {top10ListData, challengeListData}: the ten best, and the places around the player's
        /// (listAbove better, listBelow worse), the player among them.</summary>
        [Command(10000)]
        static JsonObject list(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject table = pSession.server.data.table("arena");
            List<long> ladder = Arena.ladder(pSession.server);
            if (!ladder.Contains(p.playerId))
            {
                ladder.Add(p.playerId);
            }
            int mine = ladder.IndexOf(p.playerId);
            JsonArray top = new JsonArray();
            for (int i = 0; i < Math.Min(10, ladder.Count); i++)
            {
                top.Add(entry(pSession.server, ladder, i));
            }
            JsonArray around = new JsonArray();
            for (int i = Math.Max(0, mine - Session.readInt(table, "listAbove")); i <= Math.Min(ladder.Count - 1, mine + Session.readInt(table, "listBelow")); i++)
            {
                around.Add(entry(pSession.server, ladder, i));
            }
            return new JsonObject { ["top10ListData"] = top, ["challengeListData"] = around };
        }

        /// <summary>A ladder entry's army: a rival's heroes at its level, or a player's army.</summary>
        private static List<Fighter> army(Server pServer, long pId)
        {
            JsonObject r = rival(pServer, pId);
            if (r == null)
            {
                PlayerState p = player(pServer, pId);
                if (p == null)
                {
                    return null;
                }
                // its heroes' ids apart from the challenger's
                List<Fighter> list = Battle.army(pServer, p);
                list.ForEach(f => f.id += 700000);
                return list;
            }
            PlayerState figure = new PlayerState { level = Session.readInt(r, "level") };
            int order = 0;
            foreach (JsonNode heroId in r["heroes"].AsArray())
            {
                Hero h = figure.addHero(pServer, (int)heroId);
                h.grade = figure.level;
                h.order = order++;
                h.pkid = 800000 + order;
            }
            return Battle.army(pServer, figure);
        }

        /// <summary>2003 {targetId} → {} and the push 2903: the fight against that ladder entry. It costs energy and
        /// one of the day's challenges; it gives contribution (and prestige on a win) and, won against a better
        /// place, swaps the two places. Then 13000 [0].</summary>
        [Command(2003)]
        static JsonObject fight(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonObject table = pSession.server.data.table("arena");
            List<long> ladder = Arena.ladder(pSession.server);
            long targetId = Session.readLong(pRequest, "targetId");
            List<Fighter> enemies = ladder.Contains(targetId) && targetId != p.playerId ? army(pSession.server, targetId) : null;
            int cost = Session.readInt(table, "energyCost");
            if (enemies == null || !ladder.Contains(p.playerId))
            {
                return Server.error(Server.failed, "no such opponent in the arena");
            }
            if (p.energy < cost)
            {
                return Server.error(704, "not enough energy");
            }
            if (p.arenaCount <= 0)
            {
                return Server.error(Server.failed, "no arena challenges left today");
            }
            List<Fighter> heroes = Battle.army(pSession.server, p);
            bool win;
            JsonObject detail = Battle.fight(pSession.server, heroes, enemies, out win);
            p.energy -= cost;
            p.arenaCount--;
            int contribution = Session.readInt(table, win ? "winContribution" : "loseContribution");
            int prestige = win ? Session.readInt(table, "winPrestige") : 0;
            p.jungong += contribution;
            p.addPrestige(pSession.server, prestige);
            p.arenaWinStreak = win ? p.arenaWinStreak + 1 : 0;
            p.arenaLoseStreak = win ? 0 : p.arenaLoseStreak + 1;
            int mine = ladder.IndexOf(p.playerId);
            int theirs = ladder.IndexOf(targetId);
            if (win && theirs < mine)
            {
                ladder[theirs] = p.playerId;
                ladder[mine] = targetId;
            }
            JsonObject result = Battle.result(heroes, enemies, f => p.findHeroByPkid(f.id).grade);
            result["prestige"] = prestige;
            result["silver"] = 0;
            result["jungong"] = contribution;
            result["exp"] = 0;
            result["starLv"] = win ? Battle.stars(heroes) : 0;
            result["perfectPass"] = 0;
            detail["result"] = result;
            detail["mapId"] = 0;
            detail["heroName"] = p.name;
            JsonObject r = rival(pSession.server, targetId);
            detail["enemyName"] = r != null ? Session.readString(r, "name") : player(pSession.server, targetId).name;
            pSession.push(2903, detail);
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject();
        }
    }
}
