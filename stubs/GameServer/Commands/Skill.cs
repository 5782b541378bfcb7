// Stand-in for the game server: skills (7002 equip, 7003 take off, 7004 change, 7005 upgrade, 7006 bet, 7012 recycle), from
// the player's state and the skill table (4003: each level's upgradeNeed and recyclReturn in skill points). Position 0
// is a hero's talent skill; a change to what a hero uses pushes the arrangement (5000) and 13000.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Skill
    {
        /// <summary>The skill's row of its level in the skill table, or null.</summary>
        internal static JsonObject level(Session pSession, HeroSkill pSkill, int pGrade)
        {
            JsonObject proto = pSession.server.data.find(4003, "skills", "id", pSkill.skillId);
            if (proto == null)
            {
                return null;
            }
            foreach (JsonNode node in proto["valueList"].AsArray())
            {
                if (Session.readInt(node.AsObject(), "level") == pGrade)
                {
                    return node.AsObject();
                }
            }
            return null;
        }

        private static void pushUsed(Session pSession)
        {
            pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            Update.pushStates(pSession, Update.skillState);
        }

        /// <summary>The spare skill and the army hero of the request, and the seat (1, 2); an error text when not met.</summary>
        private static string check(Session pSession, JsonObject pRequest, out Hero pHero, out HeroSkill pSkill, out int pPosition)
        {
            PlayerState p = pSession.player;
            pHero = p == null ? null : p.findHero(Session.readInt(pRequest, "heroId"));
            pSkill = p == null ? null : p.findSkill(Session.readLong(pRequest, "id"));
            pPosition = Session.readInt(pRequest, "position");
            if (pHero == null || pHero.order < 0 || pSkill == null || pSkill.heroId != 0)
            {
                return "no such spare skill or hero in the army";
            }
            if (pPosition < 1 || pPosition > 2)
            {
                return "no such skill seat";
            }
            int heroId = pHero.heroId;
            int skillId = pSkill.skillId;
            int position = pPosition;
            if (p.skills.Exists(s => s.heroId == heroId && s.skillId == skillId && s.position != position))
            {
                return "the hero has that skill already";
            }
            return null;
        }

        /// <summary>7002 {heroId, id, position} → {}: a spare skill put in a free seat of the hero.</summary>
        [Command(7002)]
        static JsonObject add(Session pSession, JsonObject pRequest)
        {
            Hero hero;
            HeroSkill skill;
            int position;
            string error = check(pSession, pRequest, out hero, out skill, out position);
            if (error == null && pSession.player.skills.Exists(s => s.heroId == hero.heroId && s.position == position))
            {
                error = "the seat is taken";
            }
            if (error != null)
            {
                return Server.error(Server.failed, error);
            }
            skill.heroId = hero.heroId;
            skill.position = position;
            pushUsed(pSession);
            return new JsonObject();
        }

        /// <summary>7004 {heroId, id, position} → {}: the skill in that seat of the hero swapped for a spare one.</summary>
        [Command(7004)]
        static JsonObject change(Session pSession, JsonObject pRequest)
        {
            Hero hero;
            HeroSkill skill;
            int position;
            string error = check(pSession, pRequest, out hero, out skill, out position);
            HeroSkill old = error == null ? pSession.player.skills.Find(s => s.heroId == hero.heroId && s.position == position) : null;
            if (error == null && old == null)
            {
                error = "no skill in that seat";
            }
            if (error != null)
            {
                return Server.error(Server.failed, error);
            }
            old.heroId = 0;
            old.position = 0;
            skill.heroId = hero.heroId;
            skill.position = position;
            pushUsed(pSession);
            return new JsonObject();
        }

        /// <summary>7003 {heroId, skillPkid} → {}: a skill taken off (not a talent).</summary>
        [Command(7003)]
        static JsonObject unload(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            HeroSkill skill = p == null ? null : p.findSkill(Session.readLong(pRequest, "skillPkid"));
            if (skill == null || skill.heroId != Session.readInt(pRequest, "heroId") || skill.isInnate == 1)
            {
                return Server.error(Server.failed, "no such skill on the hero");
            }
            skill.heroId = 0;
            skill.position = 0;
            pushUsed(pSession);
            return new JsonObject();
        }

        /// <summary>7005 {pkid} → {pkid, grade, cosumePoint}: one level up for the level's upgradeNeed in skill points.</summary>
        [Command(7005)]
        static JsonObject upgrade(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            HeroSkill skill = p == null ? null : p.findSkill(Session.readLong(pRequest, "pkid"));
            if (skill == null)
            {
                return Server.error(Server.failed, "no such skill");
            }
            JsonObject now = level(pSession, skill, skill.grade);
            if (now == null || level(pSession, skill, skill.grade + 1) == null)
            {
                return Server.error(Server.failed, "the skill is at its highest level");
            }
            int cost = Session.readInt(now, "upgradeNeed");
            if (p.skillPoint < cost)
            {
                return Server.error(Server.failed, "not enough skill points");
            }
            p.skillPoint -= cost;
            skill.grade++;
            if (skill.heroId != 0)
            {
                pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            }
            Update.pushStates(pSession, Update.playerState, Update.skillState);
            return new JsonObject { ["pkid"] = skill.id, ["grade"] = skill.grade, ["cosumePoint"] = cost };
        }

        /// <summary>7012 {ids} → {addPoint, cosumeIds}: spare skills turned into the skill points of their level.</summary>
        [Command(7012)]
        static JsonObject recycle(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray ids = pRequest["ids"] as JsonArray;
            if (p == null || ids == null || ids.Count == 0)
            {
                return Server.error(Server.failed, "nothing to recycle");
            }
            JsonArray consumed = new JsonArray();
            int points = pay(pSession, ids, consumed);
            if (points < 0)
            {
                return Server.error(Server.failed, "only spare skills can be recycled");
            }
            p.skillPoint += points;
            Update.pushStates(pSession, Update.playerState, Update.skillState);
            return new JsonObject { ["addPoint"] = points, ["cosumeIds"] = consumed };
        }

        /// <summary>Takes the spare skills pIds (put into pConsumed) and gives back the skill points of their levels;
        /// -1, and nothing taken, when one is not a spare skill.</summary>
        private static int pay(Session pSession, JsonArray pIds, JsonArray pConsumed)
        {
            PlayerState p = pSession.player;
            List<HeroSkill> used = new List<HeroSkill>();
            foreach (JsonNode node in pIds)
            {
                HeroSkill skill = p.findSkill((long)node);
                if (skill == null || skill.heroId != 0 || skill.isInnate == 1 || used.Contains(skill))
                {
                    return -1;
                }
                used.Add(skill);
            }
            int points = 0;
            foreach (HeroSkill skill in used)
            {
                JsonObject row = level(pSession, skill, skill.grade);
                points += row == null ? 0 : Session.readInt(row, "recyclReturn");
                pConsumed.Add(skill.id);
                p.removeSkills(skill.Equals);
            }
            return points;
        }

        private static readonly Random random = new Random();

        /// <summary>7006 {mode, select ("big" or "small"), ids} → {result (0 won), mode, addPoint, cosumeIds, shakeDice
        /// {flag, num1, num2, num3, sum}}: the spare skills paid are bet on three dice, big from 11; a right guess gives
        /// twice their skill points, a wrong one nothing.</summary>
        [Command(7006)]
        static JsonObject bet(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray ids = pRequest["ids"] as JsonArray;
            JsonArray consumed = new JsonArray();
            int points = ids == null || ids.Count == 0 ? -1 : pay(pSession, ids, consumed);
            if (points < 0)
            {
                return Server.error(Server.failed, "only spare skills can be bet");
            }
            int[] dice = { random.Next(1, 7), random.Next(1, 7), random.Next(1, 7) };
            int sum = dice[0] + dice[1] + dice[2];
            string flag = sum >= 11 ? "big" : "small";
            bool won = Session.readString(pRequest, "select") == flag;
            p.skillPoint += won ? points * 2 : 0;
            Update.pushStates(pSession, Update.playerState, Update.skillState);
            return new JsonObject
            {
                ["result"] = won ? 0 : 1,
                ["mode"] = Session.readInt(pRequest, "mode"),
                ["addPoint"] = won ? points * 2 : 0,
                ["cosumeIds"] = consumed,
                ["shakeDice"] = new JsonObject { ["flag"] = flag, ["num1"] = dice[0], ["num2"] = dice[1], ["num3"] = dice[2], ["sum"] = sum }
            };
        }
    }
}
