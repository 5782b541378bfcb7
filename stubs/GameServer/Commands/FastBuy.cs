// Stand-in for the game server: the fast buys of energy (8011), orders (8010) and contribution (8888888) for
// gold, at the cost and value of data/fastbuy.json.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class FastBuy
    {
        private static JsonObject buy(Session pSession, string pKind)
        {
            PlayerState p = pSession.player;
            JsonObject offer = pSession.server.data.table("fastbuy")[pKind].AsObject();
            int cost = Session.readInt(offer, "cost");
            if (p.gold < cost)
            {
                return Server.error(701, "not enough gold");
            }
            p.gold -= cost;
            int value = Session.readInt(offer, "value");
            switch (pKind)
            {
                case "energy": p.energy += value; break;
                case "order": p.order += value; break;
                default: p.jungong += value; break;
            }
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject();
        }

        [Command(8011)]
        static JsonObject energy(Session pSession, JsonObject pRequest)
        {
            return buy(pSession, "energy");
        }

        [Command(8010)]
        static JsonObject order(Session pSession, JsonObject pRequest)
        {
            return buy(pSession, "order");
        }

        [Command(8888888)]
        static JsonObject contribution(Session pSession, JsonObject pRequest)
        {
            return buy(pSession, "contribution");
        }
    }
}
