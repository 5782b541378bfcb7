// Stand-in for the game server: the item goods (8001) and buying goods (8003) of data/shop.json: items,
// gift packs (8002) and VIP packs (8006, Vip.cs), paid in gold.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Shop
    {
        /// <summary>8001 → {merchandisePropData}.</summary>
        [Command(8001)]
        static JsonObject itemGoods(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["merchandisePropData"] = pSession.server.data.table("shop")["merchandisePropData"].DeepClone() };
        }

        private static JsonObject findGoods(Session pSession, string pList, int pId)
        {
            foreach (JsonNode node in pSession.server.data.table("shop")[pList].AsArray())
            {
                if (Session.readInt(node.AsObject(), "merchandiseId") == pId)
                {
                    return node.AsObject();
                }
            }
            return null;
        }

        /// <summary>8003 {merchandiseId, buyCount} → {surplusGold}; pushes the items got (8007) and the refresh
        /// (13000: player, items). Packs are bought once, at the level (gift) or VIP level (VIP pack) they need;
        /// not enough gold answers 701.</summary>
        [Command(8003)]
        static JsonObject buy(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int id = Session.readInt(pRequest, "merchandiseId");
            int count = Session.readInt(pRequest, "buyCount", 1);
            JsonObject goods = findGoods(pSession, "merchandisePropData", id);
            JsonObject gift = findGoods(pSession, "merchandiseGiftData", id);
            JsonObject vip = findGoods(pSession, "vipGiftData", id);
            if (goods == null && gift == null && vip == null || count < 1)
            {
                return Server.error(Server.failed, "no such goods");
            }
            if (goods == null)
            {
                count = 1;
                if (gift != null && (p.boughtGifts.Contains(id) || p.level < Session.readInt(gift, "needPlayerLv"))
                    || vip != null && (p.boughtVipGifts.Contains(id) || p.vipLevel < Session.readInt(vip, "needVipLv")))
                {
                    return Server.error(Server.failed, "this pack can't be bought");
                }
            }
            JsonObject bought = goods ?? gift ?? vip;
            int price = Session.readInt(bought, "currentPrice") * count;
            if (p.gold < price)
            {
                return Server.error(701, "not enough gold");
            }
            p.gold -= price;
            JsonArray items;
            if (vip != null)
            {
                p.boughtVipGifts.Add(id);
                items = vip["itemList"].AsArray();
            }
            else
            {
                if (gift != null)
                {
                    p.boughtGifts.Add(id);
                }
                items = new JsonArray { new JsonObject { ["itemId"] = Session.readInt(bought, "itemId"), ["count"] = Session.readInt(bought, "itemCount") * count } };
            }
            pSession.push(8007, new JsonObject { ["getItemData"] = p.giveAll(items) });
            Update.pushStates(pSession, Update.playerState, Update.itemState);
            return new JsonObject { ["surplusGold"] = p.gold };
        }
    }
}
