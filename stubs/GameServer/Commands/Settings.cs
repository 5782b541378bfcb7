// Stand-in for the game server: the settings view's requests: a CD key (24000 {code}, its items once per
// player, pushed as 8007) and feedback (3057 {content}, thanked with a mail).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class SettingsCommands
    {
        /// <summary>24000 {code} → {}: a known code not used before gives its items.</summary>
        [Command(24000)]
        static JsonObject cdKey(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            string code = Session.readString(pRequest, "code").Trim().ToUpperInvariant();
            JsonNode items = pSession.server.data.table("social")["cdKeys"][code];
            if (items == null || p.usedCdKeys.Contains(code))
            {
                return Server.error(Server.failed, items == null ? "unknown code" : "code already used");
            }
            p.usedCdKeys.Add(code);
            p.socialRewards(pSession, items.AsArray());
            return new JsonObject();
        }

        /// <summary>3057 {content} → {}: feedback is thanked with a mail (14001 follows).</summary>
        [Command(3057)]
        static JsonObject feedBack(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (Session.readString(pRequest, "content").Trim().Length == 0)
            {
                return Server.error(Server.failed, "empty feedback");
            }
            Server.write("feedback from " + p.account + ": " + Session.readString(pRequest, "content"));
            JsonObject mail = pSession.server.data.table("social")["feedbackMail"].AsObject();
            p.sendMail(pSession, Session.readString(mail, "title"), Session.readString(mail, "content"), mail["items"].AsArray());
            return new JsonObject();
        }
    }
}
