// Stand-in for the game server: the fights. A fight is played out here, round by round, from the two sides'
// attributes (a player's army, or enemies made from data/battle.json), and sent as the battle detail the client
// plays back (2900 stage, 2903 arena, ...): the fighters, each round's seats and actions, a closing duel when both
// sides still stand, and the result.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public class Fighter
    {
        public long id;
        public int heroId;
        public int modelId;
        public string name = "";
        public string icon = "";
        public int level = 1;
        public int hp;
        public int totalHp;
        public int ap;
        public int dp;
        public int wl;
        public int order;
        /// <summary>The skill it casts once a fight (0 = none).</summary>
        public int skillId;
    }

    public static class Battle
    {
        /// <summary>A player's army as fighters: base attributes with the worn equipment added.</summary>
        public static List<Fighter> army(Server pServer, PlayerState pPlayer)
        {
            List<Fighter> list = new List<Fighter>();
            foreach (Hero h in pPlayer.army())
            {
                JsonObject attr = Player.baseAttribute(pServer, h);
                foreach (Equip e in pPlayer.equips)
                {
                    if (e.heroId == h.heroId)
                    {
                        Player.addEquipValue(pServer, e, attr);
                    }
                }
                JsonObject proto = pServer.data.find(4001, "heros", "id", h.heroId);
                HeroSkill skill = pPlayer.skills.Find(s => s.heroId == h.heroId);
                list.Add(new Fighter
                {
                    id = h.pkid,
                    heroId = h.heroId,
                    modelId = proto == null ? 0 : Session.readInt(proto, "modelId"),
                    name = proto == null ? "" : Session.readString(proto, "name"),
                    icon = proto == null ? "" : Session.readString(proto, "icon"),
                    level = h.grade,
                    hp = (int)attr["hp"],
                    totalHp = (int)attr["hp"],
                    ap = (int)attr["ap"],
                    dp = (int)attr["dp"],
                    wl = (int)attr["wl"],
                    order = h.order,
                    skillId = skill == null ? 0 : skill.skillId
                });
            }
            return list;
        }

        /// <summary>The enemies of a stage: data/battle.json stageEnemies grown by chapter (elite stages stronger);
        /// the first is the stage's boss figure.</summary>
        public static List<Fighter> stageEnemies(Server pServer, JsonObject pStage, int pChapterIndex)
        {
            JsonObject e = pServer.data.table("battle")["stageEnemies"].AsObject();
            double factor = Session.readInt(pStage, "stage_stype") == 2 ? (double)e["eliteFactor"] : 1;
            int count = Math.Min(Session.readInt(e, "maxCount"), Session.readInt(e, "count") + Session.readInt(e, "countPerChapter") * pChapterIndex);
            List<Fighter> list = new List<Fighter>();
            for (int i = 0; i < count; i++)
            {
                int hp = grown(e, "hp", pChapterIndex, factor);
                list.Add(new Fighter
                {
                    id = 900000 + i,
                    modelId = Session.readInt(pStage, "modelId"),
                    name = i == 0 ? Session.readString(pStage, "name") : Session.readString(pServer.data.table("battle"), "soldierName") + " " + i,
                    icon = Session.readString(pStage, "icon"),
                    level = Session.readInt(e, "level") + Session.readInt(e, "levelPerChapter") * pChapterIndex,
                    hp = hp,
                    totalHp = hp,
                    ap = grown(e, "ap", pChapterIndex, factor),
                    dp = grown(e, "dp", pChapterIndex, factor),
                    wl = grown(e, "wl", pChapterIndex, factor),
                    order = i
                });
            }
            return list;
        }

        private static int grown(JsonObject pTable, string pKey, int pChapterIndex, double pFactor)
        {
            return (int)Math.Round((Session.readInt(pTable, pKey) + Session.readInt(pTable, pKey + "PerChapter") * pChapterIndex) * pFactor);
        }

        /// <summary>Plays the fight out and gives the battle detail without "result" (the caller adds it, with its
        /// rewards). A side's morale is its force (wl) over data/battle.json forcePerMorale; the higher morale has the
        /// initiative (the heroes on a tie). Each round every standing fighter acts once by seat, the side with the
        /// initiative first: a normal attack on the first standing enemy, or, in the second round, its skill on all of
        /// them. Each blow hits, is a critical and is blocked by the chances of the table (hit grows with the force over
        /// the target's, block with the target's defence); the draws are seeded by the fighters, so a fight is the same
        /// each time. When both sides still stand after the rounds, a duel decides by the sides' health plus force.</summary>
        public static JsonObject fight(Server pServer, List<Fighter> pHeroes, List<Fighter> pEnemies, out bool pWin)
        {
            JsonObject table = pServer.data.table("battle");
            int normalAttack = Session.readInt(table, "normalAttackId");
            double intensity = (double)table["skillIntensity"];
            JsonObject chance = table["chance"].AsObject();
            int heroMorale = sum(pHeroes, f => f.wl) / Session.readInt(table, "forcePerMorale");
            int enemyMorale = sum(pEnemies, f => f.wl) / Session.readInt(table, "forcePerMorale");
            bool heroesFirst = heroMorale >= enemyMorale;
            Random draw = new Random(sum(pHeroes, f => f.hp + (int)f.id) + sum(pEnemies, f => f.hp + (int)f.id));
            JsonObject detail = new JsonObject
            {
                ["initiative"] = heroesFirst ? 1 : 0,
                ["heroMorale"] = heroMorale,
                ["enemyMorale"] = enemyMorale,
                ["heros"] = fighterList(pHeroes),
                ["enemys"] = fighterList(pEnemies)
            };
            JsonArray rounds = new JsonArray();
            int roundCount = Session.readInt(table, "rounds");
            for (int r = 0; r < roundCount && standing(pHeroes) && standing(pEnemies); r++)
            {
                JsonArray actions = new JsonArray();
                for (int seat = 0; seat < 8; seat++)
                {
                    foreach (List<Fighter>[] sides in heroesFirst ? new[] { new[] { pHeroes, pEnemies }, new[] { pEnemies, pHeroes } } : new[] { new[] { pEnemies, pHeroes }, new[] { pHeroes, pEnemies } })
                    {
                        Fighter attacker = sides[0].Find(f => f.order == seat && f.hp > 0);
                        if (attacker == null || !standing(sides[1]))
                        {
                            continue;
                        }
                        bool cast = r == 1 && attacker.skillId != 0;
                        List<Fighter> targets = sides[1].FindAll(f => f.hp > 0);
                        targets.Sort((a, b) => a.order.CompareTo(b.order));
                        if (!cast)
                        {
                            targets.RemoveRange(1, targets.Count - 1);
                        }
                        JsonArray hurts = new JsonArray();
                        foreach (Fighter target in targets)
                        {
                            bool hit = draw.NextDouble() < Math.Max((double)chance["minHit"], (double)chance["hit"] + (attacker.wl - target.wl) * (double)chance["hitPerForce"]);
                            bool crit = hit && draw.NextDouble() < (double)chance["crit"];
                            bool block = hit && draw.NextDouble() < (double)chance["block"] + target.dp * (double)chance["blockPerDefence"];
                            double factor = (crit ? (double)chance["critFactor"] : 1) * (block ? (double)chance["blockFactor"] : 1);
                            int hurt = hit ? Math.Max(1, (int)Math.Round((attacker.ap * (cast ? intensity : 1) - target.dp / 2) * factor)) : 0;
                            target.hp = Math.Max(0, target.hp - hurt);
                            hurts.Add(new JsonObject { ["hurtId"] = target.id, ["hurt"] = hurt, ["die"] = target.hp == 0 ? 1 : 0, ["baoji"] = crit ? 1 : 0, ["jizhong"] = hit ? 1 : 0, ["gedang"] = block ? 1 : 0 });
                        }
                        actions.Add(new JsonObject { ["attackId"] = attacker.id, ["targetId"] = targets[0].id, ["skillId"] = cast ? attacker.skillId : normalAttack, ["hurts"] = hurts });
                    }
                }
                rounds.Add(new JsonObject { ["round"] = r, ["flag"] = 0, ["heros"] = seats(pHeroes), ["enemys"] = seats(pEnemies), ["actions"] = actions });
            }
            if (standing(pHeroes) && standing(pEnemies))
            {
                int heroPower = sum(pHeroes, f => f.hp) + sum(pHeroes, f => f.wl);
                int enemyPower = sum(pEnemies, f => f.hp) + sum(pEnemies, f => f.wl);
                List<Fighter> losers = heroPower >= enemyPower ? pEnemies : pHeroes;
                JsonArray died = new JsonArray();
                foreach (Fighter f in losers)
                {
                    if (f.hp > 0)
                    {
                        died.Add(f.id);
                        f.hp = 0;
                    }
                }
                rounds.Add(new JsonObject
                {
                    ["round"] = rounds.Count, ["flag"] = 1,
                    ["herosHp"] = sum(pHeroes, f => f.hp), ["herosWuLi"] = sum(pHeroes, f => f.wl),
                    ["enemysHp"] = sum(pEnemies, f => f.hp), ["enemysWuLi"] = sum(pEnemies, f => f.wl),
                    ["diedIds"] = died
                });
            }
            detail["rounds"] = rounds;
            pWin = standing(pHeroes);
            detail["iswin"] = pWin ? 1 : 0;
            return detail;
        }

        /// <summary>The result's fighter lists: {id, dead} each, the heroes with their levels before and after.</summary>
        public static JsonObject result(List<Fighter> pHeroes, List<Fighter> pEnemies, Func<Fighter, int> pNewLevel)
        {
            JsonArray heroes = new JsonArray();
            foreach (Fighter f in pHeroes)
            {
                heroes.Add(new JsonObject { ["id"] = f.id, ["dead"] = f.hp > 0 ? 0 : 1, ["oldLv"] = f.level, ["curLv"] = pNewLevel(f) });
            }
            JsonArray enemies = new JsonArray();
            foreach (Fighter f in pEnemies)
            {
                enemies.Add(new JsonObject { ["id"] = f.id, ["dead"] = f.hp > 0 ? 0 : 1 });
            }
            return new JsonObject { ["heros"] = heroes, ["enemys"] = enemies };
        }

        /// <summary>Stars of a won fight: 3 with no hero lost, one less for each lost, at least 1.</summary>
        public static int stars(List<Fighter> pHeroes)
        {
            return Math.Max(1, 3 - pHeroes.FindAll(f => f.hp <= 0).Count);
        }

        private static bool standing(List<Fighter> pSide)
        {
            return pSide.Exists(f => f.hp > 0);
        }

        private static int sum(List<Fighter> pSide, Func<Fighter, int> pValue)
        {
            int total = 0;
            foreach (Fighter f in pSide)
            {
                total += f.hp > 0 ? pValue(f) : 0;
            }
            return total;
        }

        public static JsonArray fighterList(List<Fighter> pSide)
        {
            JsonArray list = new JsonArray();
            foreach (Fighter f in pSide)
            {
                list.Add(new JsonObject
                {
                    ["id"] = f.id, ["heroId"] = f.heroId, ["modelId"] = f.modelId, ["name"] = f.name, ["icon"] = f.icon,
                    ["level"] = f.level, ["totalHp"] = f.totalHp, ["curHp"] = f.hp, ["order"] = f.order, ["buffs"] = new JsonArray()
                });
            }
            return list;
        }

        private static JsonArray seats(List<Fighter> pSide)
        {
            JsonArray list = new JsonArray();
            foreach (Fighter f in pSide)
            {
                if (f.hp > 0)
                {
                    list.Add(new JsonObject { ["id"] = f.id, ["order"] = f.order });
                }
            }
            return list;
        }
    }
}
