// Stand-in for the game server: the new-player guide and character creation (3050, 3052-3056).
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Guide
    {
        private static readonly Random random = new Random();

        /// <summary>3050 → {completeds}: the guide modules done (also pushed after login).</summary>
        [Command(3050)]
        static JsonObject update(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["completeds"] = pSession.player.completedGuides() };
        }

        /// <summary>3052: the opening CG was seen.</summary>
        [Command(3052)]
        static JsonObject finishCG(Session pSession, JsonObject pRequest)
        {
            pSession.player.cgDone = true;
            return new JsonObject();
        }

        /// <summary>3053 → {heros: [heroId...]}: the roles a new player may choose.</summary>
        [Command(3053)]
        static JsonObject getRoles(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["heros"] = pSession.server.data.table("player")["roles"].DeepClone() };
        }

        /// <summary>3054 {heroId}: creates the role.</summary>
        [Command(3054)]
        static JsonObject chooseRole(Session pSession, JsonObject pRequest)
        {
            PlayerState player = pSession.player;
            if (player.hasRole)
            {
                return Server.error(Server.failed, "the role is already chosen");
            }
            int heroId = Session.readInt(pRequest, "heroId");
            bool offered = false;
            foreach (JsonNode node in pSession.server.data.table("player")["roles"].AsArray())
            {
                offered |= (int)node == heroId;
            }
            if (!offered)
            {
                return Server.error(Server.failed, "hero " + heroId + " is not a role to choose");
            }
            player.createRole(pSession.server, heroId);
            return new JsonObject();
        }

        /// <summary>3055 → {nickname}: a free name made from the name lists.</summary>
        [Command(3055)]
        static JsonObject randomName(Session pSession, JsonObject pRequest)
        {
            JsonObject setup = pSession.server.data.table("player");
            JsonArray familyNames = setup["familyNames"].AsArray();
            JsonArray givenNames = setup["givenNames"].AsArray();
            string name = "";
            for (int i = 0; i < 100 && (name.Length == 0 || isTaken(pSession.server, name, null)); i++)
            {
                name = (string)familyNames[random.Next(familyNames.Count)] + (string)givenNames[random.Next(givenNames.Count)];
            }
            return new JsonObject { ["nickname"] = name };
        }

        /// <summary>3056 {nickname}: keeps the name; an empty or taken name is refused.</summary>
        [Command(3056)]
        static JsonObject confirmName(Session pSession, JsonObject pRequest)
        {
            PlayerState player = pSession.player;
            string name = Session.readString(pRequest, "nickname").Trim();
            if (name.Length == 0)
            {
                return Server.error(Server.failed, "the name is empty");
            }
            if (isTaken(pSession.server, name, player))
            {
                return Server.error(Server.failed, "the name " + name + " is taken");
            }
            player.name = name;
            return new JsonObject();
        }

        internal static bool isTaken(Server pServer, string pName, PlayerState pExcept)
        {
            foreach (PlayerState other in pServer.players.Values)
            {
                if (other != pExcept && other.name == pName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
