// Stand-in for the game server: login, heartbeat and entering the game (3000, 3001, 3002).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Login
    {
        /// <summary>3000 {channel, digitalId, serverId} → {isopen}; then pushes the guide state (3050). An older
        /// connection of the same account is kicked (cmd 99) and closed.</summary>
        [Command(Server.loginCmd)]
        static JsonObject login(Session pSession, JsonObject pRequest)
        {
            string account = Session.readString(pRequest, "digitalId");
            if (account.Length == 0)
            {
                return Server.error(Server.failed, "no account (digitalId) given");
            }
            pSession.player = pSession.server.getPlayer(account);
            pSession.player.startDay(pSession.server);
            pSession.server.kickOthers(pSession);
            pSession.push(3050, new JsonObject { ["completeds"] = pSession.player.completedGuides() });
            return new JsonObject { ["isopen"] = pSession.server.settings.isopen };
        }

        [Command(3001)]
        static JsonObject heartBeat(Session pSession, JsonObject pRequest)
        {
            return new JsonObject();
        }

        /// <summary>3002 {channel}: the player enters the map; only a player with a role may.</summary>
        [Command(3002)]
        static JsonObject comeInGame(Session pSession, JsonObject pRequest)
        {
            if (!pSession.player.hasRole)
            {
                return Server.error(Server.failed, "no role yet");
            }
            Announce.pushBoard(pSession);
            SignIn.pushCheck(pSession);
            return new JsonObject();
        }
    }
}
