// Stand-in for the game server: the prototype version (4999) and the prototype tables (4000-4026,
// one file each in the data folder).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Prototypes
    {
        /// <summary>4999 {prototypesVersion} → {prototypesVersion, update, prototypesCmdList}; update 0 when the client's is current.</summary>
        [Command(4999)]
        static JsonObject version(Session pSession, JsonObject pRequest)
        {
            DataTables data = pSession.server.data;
            JsonArray commands = new JsonArray();
            foreach (int cmd in data.prototypes.Keys)
            {
                commands.Add(cmd);
            }
            return new JsonObject
            {
                ["prototypesVersion"] = data.prototypesVersion,
                ["update"] = Session.readLong(pRequest, "prototypesVersion") == data.prototypesVersion ? 0 : 1,
                ["prototypesCmdList"] = commands
            };
        }

        /// <summary>Registered for each prototype command found in the data folder.</summary>
        public static JsonObject answer(Session pSession, JsonObject pRequest)
        {
            return (JsonObject)pSession.server.data.prototypes[Session.readInt(pRequest, "cmd")].DeepClone();
        }
    }
}
