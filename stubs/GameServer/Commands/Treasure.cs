// Stand-in for the game server: the treasure hunt. 7009 finds a missing piece of a skill (data/gear.json: energy
// cost; every few finds it lies free, else keepers or another player who has it guard it); 2001/2002 rob it from the
// keepers or that player in a fight (pushed as 2902, played in scene_04); 7008 mixes a skill from all its pieces.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Treasure
    {
        /// <summary>7009 {skillId} → {type (0 found, 1 keepers, 2 a player), debrisId, tarId, tarName, heroId}.</summary>
        [Command(7009)]
        static JsonObject findPiece(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int skillId = Session.readInt(pRequest, "skillId");
            JsonObject gear = pSession.server.data.table("gear");
            List<JsonObject> skillPieces = pieces(pSession.server, skillId);
            if (p == null || skillPieces.Count == 0)
            {
                return Server.error(Server.failed, "no pieces of that skill");
            }
            int cost = Session.readInt(gear, "findEnergy");
            if (p.energy < cost)
            {
                return Server.error(704, "not enough energy");
            }
            p.energy -= cost;
            p.findCount++;
            // the first piece the player lacks, else the first
            int[] counts = p.pieceCounts(skillId);
            JsonObject piece = skillPieces.Find(d => counts[Session.readInt(d, "order") - 1] == 0) ?? skillPieces[0];
            int pieceId = Session.readInt(piece, "debrisId");
            PlayerState holder = null;
            foreach (PlayerState other in pSession.server.players.Values)
            {
                if (other != p && other.hasRole && other.pieceCounts(skillId)[Session.readInt(piece, "order") - 1] > 0)
                {
                    holder = other;
                }
            }
            p.foundPieceId = pieceId;
            p.foundPlayerId = 0;
            JsonObject answer = new JsonObject { ["debrisId"] = pieceId };
            if (p.findCount % Session.readInt(gear, "treasureEvery") == 0)
            {
                p.foundType = 0;
                counts[Session.readInt(piece, "order") - 1]++;
                Update.pushStates(pSession, Update.playerState, 3);
            }
            else if (holder != null)
            {
                p.foundType = 2;
                p.foundPlayerId = holder.playerId;
                answer["tarId"] = holder.playerId;
                answer["tarName"] = holder.name;
                answer["heroId"] = holder.roleHeroId;
                Update.pushStates(pSession, Update.playerState);
            }
            else
            {
                p.foundType = 1;
                Update.pushStates(pSession, Update.playerState);
            }
            answer["type"] = p.foundType;
            return answer;
        }

        /// <summary>2001 {debrisId} → {succeed, tips} and the push 2902: the fight against the piece's keepers.</summary>
        [Command(2001)]
        static JsonObject robKeepers(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null || p.foundType != 1 || p.foundPieceId != Session.readInt(pRequest, "debrisId"))
            {
                return Server.error(Server.failed, "no keepers guard that piece");
            }
            JsonObject gear = pSession.server.data.table("gear");
            PlayerState keepers = new PlayerState();
            int order = 0;
            foreach (JsonNode heroId in gear["keepers"].AsArray())
            {
                Hero h = keepers.addHero(pSession.server, (int)heroId);
                h.grade = Session.readInt(gear, "keeperLevel");
                h.order = order++;
                h.pkid = 900000 + order;
            }
            return rob(pSession, Battle.army(pSession.server, keepers), "", null);
        }

        /// <summary>2002 {debrisId, tarId} → {succeed, tips} and the push 2902: the fight against the player who has it.</summary>
        [Command(2002)]
        static JsonObject robPlayer(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            long targetId = Session.readLong(pRequest, "tarId");
            if (p == null || p.foundType != 2 || p.foundPieceId != Session.readInt(pRequest, "debrisId") || p.foundPlayerId != targetId)
            {
                return Server.error(Server.failed, "that player does not keep that piece");
            }
            PlayerState target = CheckPlayer.find(pSession.server, targetId);
            List<Fighter> enemies = Battle.army(pSession.server, target);
            // their heroes' ids apart from the robber's
            enemies.ForEach(f => f.id += 700000);
            return rob(pSession, enemies, target.name, target);
        }

        /// <summary>The fight for the found piece; won, the piece moves to the player (from pHolder, if any) and
        /// data/gear.json robReward gives prestige, silver, jungong and the heroes' exp.</summary>
        private static JsonObject rob(Session pSession, List<Fighter> pEnemies, string pEnemyName, PlayerState pHolder)
        {
            PlayerState p = pSession.player;
            JsonObject piece = pSession.server.data.find(4009, "debrisData", "debrisId", p.foundPieceId);
            int skillId = Session.readInt(piece, "skillId");
            int slot = Session.readInt(piece, "order") - 1;
            List<Fighter> heroes = Battle.army(pSession.server, p);
            bool win;
            JsonObject detail = Battle.fight(pSession.server, heroes, pEnemies, out win);
            if (win && pHolder != null && pHolder.pieceCounts(skillId)[slot] <= 0)
            {
                // the piece went meanwhile
                win = false;
            }
            JsonObject reward = pSession.server.data.table("gear")["robReward"].AsObject();
            if (win)
            {
                p.pieceCounts(skillId)[slot]++;
                if (pHolder != null)
                {
                    pHolder.pieceCounts(skillId)[slot]--;
                }
                p.addPrestige(pSession.server, Session.readInt(reward, "prestige"));
                p.silver += Session.readInt(reward, "silver");
                p.jungong += Session.readInt(reward, "jungong");
                heroes.ForEach(f => p.addExp(pSession.server, p.findHeroByPkid(f.id), Session.readInt(reward, "exp")));
            }
            p.foundType = -1;
            JsonObject result = Battle.result(heroes, pEnemies, f => p.findHeroByPkid(f.id).grade);
            foreach (string key in new[] { "prestige", "silver", "jungong", "exp" })
            {
                result[key] = win ? Session.readInt(reward, key) : 0;
            }
            result["starLv"] = win ? Battle.stars(heroes) : 0;
            result["perfectPass"] = 0;
            detail["result"] = result;
            detail["mapId"] = 0;
            detail["heroName"] = p.name;
            detail["enemyName"] = pEnemyName;
            pSession.push(2902, detail);
            Update.pushStates(pSession, Update.playerState, 3, Update.heroState);
            string tip = win ? "" : Session.readString(pSession.server.data.table("gear"), "robLoseTip");
            return new JsonObject { ["succeed"] = win ? 1 : 0, ["tips"] = tip };
        }

        /// <summary>7008 {skillId} → {}: one of each piece of the skill makes the skill, a spare one.</summary>
        [Command(7008)]
        static JsonObject mix(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int skillId = Session.readInt(pRequest, "skillId");
            List<JsonObject> skillPieces = pieces(pSession.server, skillId);
            if (p == null || skillPieces.Count == 0)
            {
                return Server.error(Server.failed, "no pieces of that skill");
            }
            int[] counts = p.pieceCounts(skillId);
            if (skillPieces.Exists(d => counts[Session.readInt(d, "order") - 1] <= 0))
            {
                return Server.error(Server.failed, "not all pieces of the skill");
            }
            skillPieces.ForEach(d => counts[Session.readInt(d, "order") - 1]--);
            p.skills.Add(new HeroSkill { id = p.newId(), skillId = skillId });
            Update.pushStates(pSession, Update.skillState, 3);
            return new JsonObject();
        }

        /// <summary>The pieces of a skill in the piece table (4009).</summary>
        private static List<JsonObject> pieces(Server pServer, int pSkillId)
        {
            List<JsonObject> list = new List<JsonObject>();
            foreach (JsonNode node in pServer.data.prototypeList(4009, "debrisData"))
            {
                if (Session.readInt(node.AsObject(), "skillId") == pSkillId)
                {
                    list.Add(node.AsObject());
                }
            }
            return list;
        }
    }
}
