// Stand-in for the game server: the recharge list (20000) from data/recharge.json. It only lists: no order
// or payment command is served.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Recharge
    {
        /// <summary>20000 → {golden, goldenExp, vipLevel, goodsList: [{goodsId, goodsInfo, goodsCount, presentCount,
        /// orderMoney, originalMoney, order}]}.</summary>
        [Command(20000)]
        static JsonObject list(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            if (p == null)
            {
                return Server.error(Server.failed, "not logged in");
            }
            return new JsonObject
            {
                ["golden"] = p.gold,
                ["goldenExp"] = p.goldExp,
                ["vipLevel"] = p.vipLevel,
                ["goodsList"] = pSession.server.data.table("recharge")["goodsList"].DeepClone()
            };
        }
    }
}
