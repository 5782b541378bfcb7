// Stand-in for the game server: the VIP packs (8006) of data/shop.json "vipGiftData", marked when bought.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Vip
    {
        /// <summary>8006 → {vipGiftData: [goods with needVipLv, itemList, alreadyBuy]}.</summary>
        [Command(8006)]
        static JsonObject vipGoods(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode node in pSession.server.data.table("shop")["vipGiftData"].AsArray())
            {
                JsonObject goods = (JsonObject)node.DeepClone();
                goods["alreadyBuy"] = pSession.player.boughtVipGifts.Contains(Session.readInt(goods, "merchandiseId")) ? 1 : 0;
                list.Add(goods);
            }
            return new JsonObject { ["vipGiftData"] = list };
        }
    }
}
