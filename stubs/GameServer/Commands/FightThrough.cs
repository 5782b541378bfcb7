// Stand-in for the game server: the fight through (11000 detail, 11001 initial increment, 11002 increment bought with
// food, 2004 a wave's fight and the push 2901, 11003 the reward box, 11004 the day's ranking by army size), from
// data/fightthrough.json and the player's run (PlayerState.fightThrough). The waves' enemies grow like the stage
// enemies of data/battle.json, one chapter a wave.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class FightThrough
    {
        private static JsonObject table(Session pSession)
        {
            return pSession.server.data.table("fightthrough");
        }

        /// <summary>The player's run, its day started.</summary>
        private static FightThroughRun run(Session pSession)
        {
            pSession.player.fightThrough.startDay(Session.readInt(table(pSession), "dailyRuns"));
            return pSession.player.fightThrough;
        }

        /// <summary>The fight through opens once stage 612 is passed (the game's limit).</summary>
        private static bool open(PlayerState pPlayer)
        {
            StageProgress s = pPlayer.findStage(612);
            return s != null && s.starCount > 0;
        }

        private static JsonObject wrongState()
        {
            return Server.error(Server.failed, "not now");
        }

        /// <summary>The wave's enemy band of a mode (0 normal, 1 elite) as a stage of the stage enemies' growth.</summary>
        private static JsonObject npcStage(Session pSession, int pMode)
        {
            JsonObject npc = table(pSession)["npcs"][pMode].AsObject();
            JsonObject hero = pSession.server.data.find(4001, "heros", "id", Session.readInt(npc, "heroId"));
            return new JsonObject
            {
                ["stage_stype"] = pMode == 1 ? 2 : 1, ["name"] = Session.readString(npc, "name"),
                ["icon"] = Session.readString(npc, "icon"), ["modelId"] = Session.readInt(hero, "modelId")
            };
        }

        private static List<Fighter> enemies(Session pSession, FightThroughRun pRun, int pMode)
        {
            return Battle.stageEnemies(pSession.server, npcStage(pSession, pMode), pRun.wave - 1);
        }

        private static JsonObject npcData(Session pSession, FightThroughRun pRun, int pMode)
        {
            JsonObject npc = table(pSession)["npcs"][pMode].AsObject();
            List<Fighter> band = enemies(pSession, pRun, pMode);
            return new JsonObject
            {
                ["npcId"] = pMode + 1, ["embattleCount"] = pSession.player.army().Count, ["monsterCount"] = band.Count,
                ["monstersData"] = new JsonArray { new JsonObject { ["heroId"] = Session.readInt(npc, "heroId"), ["monsterName"] = Session.readString(npc, "name") } },
                ["hasRandomKey"] = 0
            };
        }

        /// <summary>11000 → the run: open (stage 612 passed), state, increments, wave, food, the day's best and runs left, and by state the two
        /// enemy bands (0), the initial increment offered (1), the increments for sale (2) or the box's rewards (3).</summary>
        [Command(11000)]
        static JsonObject detail(Session pSession, JsonObject pRequest)
        {
            FightThroughRun r = run(pSession);
            JsonObject t = table(pSession);
            int every = Session.readInt(t, "rewardEveryWaves");
            JsonObject answer = new JsonObject
            {
                ["isOpen"] = open(pSession.player) ? 1 : 0, ["state"] = r.state,
                ["apAddtionPer"] = r.ap, ["dpAddtionPer"] = r.dp, ["hpAddtionPer"] = r.hp, ["wlAddtionPer"] = r.wl,
                ["currentWave"] = r.wave, ["currentMaxFood"] = r.totalFood, ["currentFood"] = r.food,
                ["todayMaxWave"] = r.bestWave, ["todayMaxFood"] = r.bestFood,
                ["surplusWaveReward"] = every - (r.wave - 1) % every, ["leftEmigratedCount"] = r.runsLeft
            };
            if (r.state == 0)
            {
                answer["normalNpcData"] = npcData(pSession, r, 0);
                answer["eliteNpcData"] = npcData(pSession, r, 1);
            }
            else if (r.state == 1)
            {
                answer["selectAddtionPer"] = initialAddition(pSession, r);
                answer["lastWave"] = r.lastWave;
                answer["lastFood"] = r.lastFood;
            }
            else if (r.state == 2)
            {
                JsonObject a = t["addition"].AsObject();
                answer["apSelectAddtionPer"] = Session.readInt(a, "ap");
                answer["dpSelectAddtionPer"] = Session.readInt(a, "dp");
                answer["hpSelectAddtionPer"] = Session.readInt(a, "hp");
                answer["wlSelectAddtionPer"] = Session.readInt(a, "wl");
            }
            else
            {
                JsonArray items = new JsonArray();
                foreach (JsonNode node in t["rewards"].AsArray())
                {
                    items.Add(new JsonObject { ["item"] = Session.readInt(node.AsObject(), "itemId"), ["count"] = Session.readInt(node.AsObject(), "count") });
                }
                answer["rewardData"] = new JsonObject { ["itemData"] = items };
            }
            return answer;
        }

        private static int initialAddition(Session pSession, FightThroughRun pRun)
        {
            return pRun.lastFood / Session.readInt(table(pSession), "foodPerInitialPercent");
        }

        /// <summary>11001 {select} → {}: 1 takes the initial increment (from the last run's food) on every
        /// attribute, 0 declines it; then the first wave waits.</summary>
        [Command(11001)]
        static JsonObject initIncrement(Session pSession, JsonObject pRequest)
        {
            FightThroughRun r = run(pSession);
            if (r == null || r.state != 1)
            {
                return wrongState();
            }
            if (Session.readInt(pRequest, "select") == 1)
            {
                int add = initialAddition(pSession, r);
                r.ap += add;
                r.dp += add;
                r.hp += add;
                r.wl += add;
            }
            r.state = 0;
            return new JsonObject();
        }

        /// <summary>11002 {select} → {}: 0..3 buys the ap/dp/hp/wl increment for as much food (not enough food is an
        /// error), another value passes; then the next wave waits.</summary>
        [Command(11002)]
        static JsonObject additionIncrement(Session pSession, JsonObject pRequest)
        {
            FightThroughRun r = run(pSession);
            if (r == null || r.state != 2)
            {
                return wrongState();
            }
            int select = Session.readInt(pRequest, "select");
            if (select >= 0 && select < 4)
            {
                string key = new[] { "ap", "dp", "hp", "wl" }[select];
                int add = Session.readInt(table(pSession)["addition"].AsObject(), key);
                if (r.food < add)
                {
                    return Server.error(Server.failed, "not enough food");
                }
                r.food -= add;
                if (select == 0) r.ap += add; else if (select == 1) r.dp += add; else if (select == 2) r.hp += add; else r.wl += add;
            }
            r.state = 0;
            return new JsonObject();
        }

        /// <summary>11003 → {}: the box's rewards are given (8007 and the refresh push); then the next wave waits.</summary>
        [Command(11003)]
        static JsonObject reward(Session pSession, JsonObject pRequest)
        {
            FightThroughRun r = run(pSession);
            if (r == null || r.state != 3)
            {
                return wrongState();
            }
            r.state = 0;
            pSession.player.socialRewards(pSession, table(pSession)["rewards"].DeepClone().AsArray());
            return new JsonObject();
        }

        /// <summary>2004 {attrMode} → {} and the push 2901: the army, its attributes raised by the run's increments,
        /// fights the wave's normal (0) or elite (1) band. A win gives stars times the mode's food and the wave's
        /// silver, and leads to the box every rewardEveryWaves waves, else to an increment every additionEveryWaves;
        /// a loss ends the run. Then 13000 [0].</summary>
        [Command(2004)]
        static JsonObject fight(Session pSession, JsonObject pRequest)
        {
            FightThroughRun r = run(pSession);
            int mode = Session.readInt(pRequest, "attrMode");
            if (r == null || r.state != 0 || mode < 0 || mode > 1 || !open(pSession.player))
            {
                return wrongState();
            }
            if (r.runsLeft <= 0)
            {
                return Server.error(Server.failed, "no fight-through left today");
            }
            PlayerState p = pSession.player;
            JsonObject t = table(pSession);
            List<Fighter> heroes = Battle.army(pSession.server, p);
            foreach (Fighter f in heroes)
            {
                f.ap = f.ap * (100 + r.ap) / 100;
                f.dp = f.dp * (100 + r.dp) / 100;
                f.hp = f.totalHp = f.hp * (100 + r.hp) / 100;
                f.wl = f.wl * (100 + r.wl) / 100;
            }
            List<Fighter> band = enemies(pSession, r, mode);
            int wave = r.wave;
            bool win;
            JsonObject detail = Battle.fight(pSession.server, heroes, band, out win);
            JsonObject result = Battle.result(heroes, band, f => p.findHeroByPkid(f.id).grade);
            int stars = win ? Battle.stars(heroes) : 0;
            int silver = win ? Session.readInt(t, "silverPerWave") * r.wave : 0;
            result["prestige"] = 0;
            result["silver"] = silver;
            result["jungong"] = 0;
            result["exp"] = 0;
            result["starLv"] = stars;
            result["perfectPass"] = 0;
            if (win)
            {
                int food = stars * (int)t["foodMultiple"][mode];
                r.food += food;
                r.totalFood += food;
                p.silver += silver;
                int won = r.wave++;
                r.bestWave = Math.Max(r.bestWave, won);
                r.bestFood = Math.Max(r.bestFood, r.totalFood);
                r.state = won % Session.readInt(t, "rewardEveryWaves") == 0 ? 3 : won % Session.readInt(t, "additionEveryWaves") == 0 ? 2 : 0;
            }
            else
            {
                r.end();
            }
            detail["result"] = result;
            detail["mapId"] = wave;
            detail["heroName"] = p.name;
            detail["enemyName"] = Session.readString(t["npcs"][mode].AsObject(), "name");
            pSession.push(2901, detail);
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject();
        }

        /// <summary>11004 {personNumber} → {personNumber, rankingDataList}: today's runs of the players with that
        /// many heroes in the army (smaller armies rank with five), the most waves (then food) first.</summary>
        [Command(11004)]
        static JsonObject rank(Session pSession, JsonObject pRequest)
        {
            int count = Session.readInt(pRequest, "personNumber");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            List<PlayerState> list = new List<PlayerState>();
            foreach (PlayerState p in pSession.server.players.Values)
            {
                if (p.fightThrough.day == today && p.fightThrough.bestWave > 0 && Math.Max(5, p.army().Count) == count)
                {
                    list.Add(p);
                }
            }
            list.Sort((a, b) => a.fightThrough.bestWave != b.fightThrough.bestWave ? b.fightThrough.bestWave.CompareTo(a.fightThrough.bestWave) : b.fightThrough.bestFood.CompareTo(a.fightThrough.bestFood));
            JsonArray ranking = new JsonArray();
            for (int i = 0; i < list.Count; i++)
            {
                ranking.Add(new JsonObject
                {
                    ["ranking"] = i + 1, ["roleId"] = list[i].playerId, ["nickname"] = list[i].name, ["prestigeLevel"] = list[i].level,
                    ["rankingDays"] = 1, ["wave"] = list[i].fightThrough.bestWave, ["food"] = list[i].fightThrough.bestFood
                });
            }
            return new JsonObject { ["personNumber"] = count, ["rankingDataList"] = ranking };
        }
    }
}
