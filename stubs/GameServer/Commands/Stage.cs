// Stand-in for the game server: stage fights (2000, then the push 2900 with the fight) and sweeps (9020-9023),
// from the stage table (4000) and the player's stage progress.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Stage
    {
        /// <summary>The stage of the table with its chapter index, or null.</summary>
        public static JsonObject find(Server pServer, int pStageId, out int pChapterIndex)
        {
            JsonArray chapters = pServer.data.prototypeList(4000, "chapters");
            for (pChapterIndex = 0; pChapterIndex < chapters.Count; pChapterIndex++)
            {
                foreach (JsonNode stage in chapters[pChapterIndex]["stages"].AsArray())
                {
                    if (Session.readInt(stage.AsObject(), "id") == pStageId)
                    {
                        return stage.AsObject();
                    }
                }
            }
            return null;
        }

        /// <summary>2000 {counterpartId} → {} and the push 2900: the fight against the stage's enemies. It costs
        /// order and counts a challenge; a win gives the stage's experience (the heroes' by their exp table), its drops
        /// (8007 after the fight), stars, and opens the next stage (after the chapter's last normal stage: its elite
        /// stage and the next chapter). Then the arrangement (5000: the heroes' experience, the seats of a new level) and
        /// 13000 [0, 8, 4].</summary>
        [Command(2000)]
        static JsonObject fight(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int chapterIndex;
            int stageId = Session.readInt(pRequest, "counterpartId");
            JsonObject stage = find(pSession.server, stageId, out chapterIndex);
            StageProgress progress = p.findStage(stageId);
            int cost = Session.readInt(pSession.server.data.table("battle"), "stageOrderCost");
            if (stage == null || progress == null)
            {
                return Server.error(Server.failed, "stage " + stageId + " is not open");
            }
            if (p.order < cost)
            {
                return Server.error(703, "not enough orders");
            }
            if (progress.clgCount >= Session.readInt(stage, "maxCount"))
            {
                return Server.error(1203, "no challenges left today");
            }
            System.Collections.Generic.List<Fighter> heroes = Battle.army(pSession.server, p);
            System.Collections.Generic.List<Fighter> enemies = Battle.stageEnemies(pSession.server, stage, chapterIndex);
            bool win;
            JsonObject detail = Battle.fight(pSession.server, heroes, enemies, out win);
            p.order -= cost;
            progress.clgCount++;
            int silver = 0;
            int stars = win ? Battle.stars(heroes) : 0;
            int exp = win ? Session.readInt(stage, "rewardExp") : 0;
            if (win)
            {
                foreach (JsonNode drop in stage["drops"].AsArray())
                {
                    if (Session.readInt(drop.AsObject(), "itemId") == 1)
                    {
                        silver += Session.readInt(drop.AsObject(), "count");
                    }
                }
                silver += Session.readInt(stage, "rewardGold");
                // the drops are given after the fight
                p.silver += Session.readInt(stage, "rewardGold");
                p.addPrestige(pSession.server, exp);
                bool perfect = stars == 3 && progress.starCount < 3;
                progress.starCount = Math.Max(progress.starCount, stars);
                openNext(pSession.server, p, stage, chapterIndex);
                foreach (Fighter f in heroes)
                {
                    p.addExp(pSession.server, p.findHeroByPkid(f.id), exp);
                }
                detail["result"] = result(p, heroes, enemies, exp, silver, stars, perfect);
            }
            else
            {
                detail["result"] = result(p, heroes, enemies, 0, 0, 0, false);
            }
            detail["mapId"] = stageId;
            detail["startTalk"] = Session.readString(stage, "startTalk");
            detail["endTalk"] = Session.readString(stage, "endTalk");
            detail["heroName"] = p.name;
            detail["enemyName"] = Session.readString(stage, "name");
            pSession.push(2900, detail);
            if (win)
            {
                p.socialRewards(pSession, stage["drops"].AsArray());
            }
            pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            Update.pushStates(pSession, Update.playerState, 8, Update.heroState);
            return new JsonObject();
        }

        /// <summary>The sweep state {coolTime, perTime (ms), maxSweepCount}: sweeps are free while the cooldown is
        /// below maxSweepCount * perTime.</summary>
        private static JsonObject sweepState(Server pServer, PlayerState pPlayer, JsonObject pAnswer)
        {
            JsonObject sweep = pServer.data.table("battle")["sweep"].AsObject();
            pAnswer["coolTime"] = Math.Max(0, pPlayer.sweepCoolUntil - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            pAnswer["perTime"] = Session.readInt(sweep, "perTimeMs");
            pAnswer["maxSweepCount"] = Session.readInt(sweep, "maxCount");
            return pAnswer;
        }

        /// <summary>9020 → the sweep state.</summary>
        [Command(9020)]
        static JsonObject sweepCheck(Session pSession, JsonObject pRequest)
        {
            return sweepState(pSession.server, pSession.player, new JsonObject());
        }

        /// <summary>9021 {counterpartId} → {prestige, silver, exp} and the sweep state: a three-star stage won again
        /// without a fight, at a fight's cost in order and challenges, adding perTime to the cooldown (1205 when no
        /// sweep is left). Its drops (8007) go out before the answer; then
        /// the arrangement (5000) and 13000 [0, 8, 4].</summary>
        [Command(9021)]
        static JsonObject sweepExecute(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int chapterIndex;
            int stageId = Session.readInt(pRequest, "counterpartId");
            JsonObject stage = find(pSession.server, stageId, out chapterIndex);
            StageProgress progress = p.findStage(stageId);
            JsonObject sweep = pSession.server.data.table("battle")["sweep"].AsObject();
            int cost = Session.readInt(pSession.server.data.table("battle"), "stageOrderCost");
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long cool = Math.Max(0, p.sweepCoolUntil - now);
            if (stage == null || progress == null || progress.starCount < 3)
            {
                return Server.error(Server.failed, "only a three-star stage is swept");
            }
            if (p.order < cost)
            {
                return Server.error(703, "not enough orders");
            }
            if (progress.clgCount >= Session.readInt(stage, "maxCount"))
            {
                return Server.error(1203, "no challenges left today");
            }
            if (cool + Session.readInt(sweep, "perTimeMs") > (long)Session.readInt(sweep, "maxCount") * Session.readInt(sweep, "perTimeMs"))
            {
                return Server.error(1205, "no sweeps left");
            }
            p.order -= cost;
            progress.clgCount++;
            p.sweepCoolUntil = now + cool + Session.readInt(sweep, "perTimeMs");
            int exp = Session.readInt(stage, "rewardExp");
            int silver = Session.readInt(stage, "rewardGold");
            // the drops are given below
            p.silver += silver;
            foreach (JsonNode drop in stage["drops"].AsArray())
            {
                if (Session.readInt(drop.AsObject(), "itemId") == 1)
                {
                    silver += Session.readInt(drop.AsObject(), "count");
                }
            }
            p.addPrestige(pSession.server, exp);
            foreach (Hero h in p.army())
            {
                p.addExp(pSession.server, h, exp);
            }
            p.socialRewards(pSession, stage["drops"].AsArray(), true);
            pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            Update.pushStates(pSession, Update.playerState, 8, Update.heroState);
            return sweepState(pSession.server, p, new JsonObject { ["prestige"] = exp, ["silver"] = silver, ["exp"] = exp });
        }

        /// <summary>9022 {stageId} → {}: the stage's challenges start again for its resetGolden gold. Then 13000 [0, 8].</summary>
        [Command(9022)]
        static JsonObject resetChallenge(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int chapterIndex;
            int stageId = Session.readInt(pRequest, "stageId");
            JsonObject stage = find(pSession.server, stageId, out chapterIndex);
            StageProgress progress = p.findStage(stageId);
            if (stage == null || progress == null)
            {
                return Server.error(Server.failed, "stage " + stageId + " is not open");
            }
            if (p.gold < Session.readInt(stage, "resetGolden"))
            {
                return Server.error(Server.failed, "not enough gold");
            }
            p.gold -= Session.readInt(stage, "resetGolden");
            progress.clgCount = 0;
            Update.pushStates(pSession, Update.playerState, 8);
            return new JsonObject();
        }

        /// <summary>9023 {stageId} → the sweep state: the sweep cooldown cleared for sweep.resetGold gold. Then 13000 [0].</summary>
        [Command(9023)]
        static JsonObject resetSweep(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int price = Session.readInt(pSession.server.data.table("battle")["sweep"].AsObject(), "resetGold");
            if (p.gold < price)
            {
                return Server.error(Server.failed, "not enough gold");
            }
            p.gold -= price;
            p.sweepCoolUntil = 0;
            Update.pushStates(pSession, Update.playerState);
            return sweepState(pSession.server, p, new JsonObject());
        }

        /// <summary>13006 → {updateProgressList}: every stage's progress, as changed (updateState 0).</summary>
        [Command(13006)]
        static JsonObject update(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (StageProgress s in pSession.player.stages)
            {
                list.Add(new JsonObject { ["stageId"] = s.stageId, ["starCount"] = s.starCount, ["clgCount"] = s.clgCount, ["updateState"] = 0 });
            }
            return new JsonObject { ["updateProgressList"] = list };
        }

        private static JsonObject result(PlayerState pPlayer, System.Collections.Generic.List<Fighter> pHeroes, System.Collections.Generic.List<Fighter> pEnemies, int pExp, int pSilver, int pStars, bool pPerfect)
        {
            JsonObject json = Battle.result(pHeroes, pEnemies, f => pPlayer.findHeroByPkid(f.id).grade);
            json["prestige"] = pExp;
            json["silver"] = pSilver;
            json["jungong"] = 0;
            json["exp"] = pExp;
            json["starLv"] = pStars;
            json["perfectPass"] = pPerfect ? 1 : 0;
            return json;
        }

        private static void openNext(Server pServer, PlayerState pPlayer, JsonObject pStage, int pChapterIndex)
        {
            JsonArray chapters = pServer.data.prototypeList(4000, "chapters");
            JsonArray stages = chapters[pChapterIndex]["stages"].AsArray();
            int type = Session.readInt(pStage, "stage_stype");
            int next = 0;
            foreach (JsonNode s in stages)
            {
                int id = Session.readInt(s.AsObject(), "id");
                if (Session.readInt(s.AsObject(), "stage_stype") == type && id > Session.readInt(pStage, "id") && (next == 0 || id < next))
                {
                    next = id;
                }
            }
            if (next != 0)
            {
                pPlayer.openStage(next);
                return;
            }
            if (type != 1)
            {
                return;
            }
            foreach (JsonNode s in stages)
            {
                if (Session.readInt(s.AsObject(), "stage_stype") == 2)
                {
                    pPlayer.openStage(Session.readInt(s.AsObject(), "id"));
                    break;
                }
            }
            if (pChapterIndex + 1 < chapters.Count)
            {
                pPlayer.openStage(Session.readInt(chapters[pChapterIndex + 1]["stages"][0].AsObject(), "id"));
            }
        }
    }
}
