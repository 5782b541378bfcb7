// Stand-in for the game server: 3020 another player's army as the check view shows it (the treasure hunt's target,
// the arena's rivals and players): name, level, VIP and each army hero's attributes, skills and equipment.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class CheckPlayer
    {
        /// <summary>The player of a player id, or an arena rival (data/arena.json rivals) as a player at its level.</summary>
        public static PlayerState find(Server pServer, long pPlayerId)
        {
            foreach (PlayerState p in pServer.players.Values)
            {
                if (p.playerId == pPlayerId && p.hasRole)
                {
                    return p;
                }
            }
            JsonNode rivals = pServer.data.table("arena")["rivals"];
            foreach (JsonNode node in rivals == null ? new JsonArray() : rivals.AsArray())
            {
                JsonObject rival = node.AsObject();
                if (Session.readInt(rival, "id") != pPlayerId)
                {
                    continue;
                }
                PlayerState figure = new PlayerState { playerId = pPlayerId, name = Session.readString(rival, "name"), level = Session.readInt(rival, "level"), hasRole = true };
                int order = 0;
                foreach (JsonNode heroId in rival["heroes"].AsArray())
                {
                    Hero h = figure.addHero(pServer, (int)heroId);
                    h.grade = figure.level;
                    h.order = order++;
                }
                return figure;
            }
            return null;
        }

        /// <summary>3020 {playerId} → {showData {nickname, level, morale, vipLv, combatHeroData}}.</summary>
        [Command(3020)]
        static JsonObject checkPlayer(Session pSession, JsonObject pRequest)
        {
            PlayerState target = find(pSession.server, Session.readLong(pRequest, "playerId"));
            if (target == null)
            {
                return Server.error(Server.failed, "no such player");
            }
            JsonArray heroes = new JsonArray();
            foreach (Hero h in target.army())
            {
                JsonObject attr = Player.baseAttribute(pSession.server, h);
                JsonArray equips = new JsonArray();
                foreach (Equip e in target.equips.FindAll(e => e.heroId == h.heroId))
                {
                    Player.addEquipValue(pSession.server, e, attr);
                    equips.Add(new JsonObject { ["equipId"] = e.equipId, ["equipGrade"] = e.grade, ["refineLevel"] = e.refineLevel, ["cosumeSilver"] = e.cosumeSilver });
                }
                JsonArray skills = new JsonArray();
                foreach (HeroSkill s in target.skills.FindAll(s => s.heroId == h.heroId))
                {
                    skills.Add(new JsonObject { ["skillId"] = s.skillId, ["skillGrade"] = s.grade, ["pos"] = s.position });
                }
                heroes.Add(new JsonObject
                {
                    ["heroId"] = h.heroId,
                    ["heroLevel"] = h.grade,
                    ["position"] = h.order,
                    ["attr"] = attr,
                    ["powerValue"] = (int)attr["ap"] + (int)attr["dp"] + (int)attr["hp"] / 5 + (int)attr["wl"],
                    ["skillData"] = skills,
                    ["equipData"] = equips,
                    ["relationIds"] = target.relationIds(pSession.server, h)
                });
            }
            JsonObject show = new JsonObject
            {
                ["nickname"] = target.name,
                ["level"] = target.level,
                ["morale"] = target.morale,
                ["vipLv"] = target.vipLevel,
                ["combatHeroData"] = heroes
            };
            return new JsonObject { ["showData"] = show };
        }
    }
}
