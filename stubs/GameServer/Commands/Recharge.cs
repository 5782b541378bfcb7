// Stand-in for the game server: the recharge list (20000) from data/recharge.json and the orders (20001 make,
// 20002 check, 20005 verify, 20006 cancel). No payment is ever confirmed: an order stays unpaid, no gold is given.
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
            return new JsonObject
            {
                ["golden"] = p.gold,
                ["goldenExp"] = p.goldExp,
                ["vipLevel"] = p.vipLevel,
                ["goodsList"] = pSession.server.data.table("recharge")["goodsList"].DeepClone()
            };
        }

        /// <summary>20001 {platform, channel, goodsId} → {orderId}: a new unpaid order.</summary>
        [Command(20001)]
        static JsonObject createOrder(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int goodsId = Session.readInt(pRequest, "goodsId");
            bool known = false;
            foreach (JsonNode node in pSession.server.data.table("recharge")["goodsList"].AsArray())
            {
                known |= Session.readInt(node.AsObject(), "goodsId") == goodsId;
            }
            if (!known)
            {
                return Server.error(Server.failed, "no such recharge goods");
            }
            RechargeOrder order = new RechargeOrder { orderId = p.playerId + "-" + p.newId(), goodsId = goodsId };
            p.orders.Add(order);
            return new JsonObject { ["orderId"] = order.orderId };
        }

        private static RechargeOrder findOrder(PlayerState pPlayer, JsonObject pRequest)
        {
            string id = Session.readString(pRequest, "orderId");
            return pPlayer.orders.Find(pOrder => pOrder.orderId == id);
        }

        /// <summary>20002 {orderId} → {orderId, orderState}: the order is not paid, nothing is given.</summary>
        [Command(20002)]
        static JsonObject checkOrder(Session pSession, JsonObject pRequest)
        {
            RechargeOrder order = findOrder(pSession.player, pRequest);
            if (order == null)
            {
                return Server.error(Server.failed, "no such order");
            }
            return new JsonObject { ["orderId"] = order.orderId, ["orderState"] = order.orderState };
        }

        /// <summary>20005 → {orderList: [{orderId, orderState, received}]}: the player's orders not cancelled.</summary>
        [Command(20005)]
        static JsonObject verify(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (RechargeOrder order in pSession.player.orders)
            {
                if (order.orderState != 3)
                {
                    list.Add(new JsonObject { ["orderId"] = order.orderId, ["orderState"] = order.orderState, ["received"] = 0 });
                }
            }
            return new JsonObject { ["orderList"] = list };
        }

        /// <summary>20006 {orderId} → {orderId, result 0, message, packageData []}: the order is cancelled unpaid.</summary>
        [Command(20006)]
        static JsonObject cancelOrder(Session pSession, JsonObject pRequest)
        {
            RechargeOrder order = findOrder(pSession.player, pRequest);
            if (order == null)
            {
                return Server.error(Server.failed, "no such order");
            }
            order.orderState = 3;
            return new JsonObject { ["orderId"] = order.orderId, ["result"] = 0, ["message"] = "Not paid: the order is cancelled.", ["packageData"] = new JsonArray() };
        }
    }
}
