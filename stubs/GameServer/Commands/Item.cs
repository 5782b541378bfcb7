// Stand-in for the game server: using an item (8004) and the bag's update (13005), from the player's bag, the
// item tables (4006, 4014) and the values of data/fastbuy.json "itemUse" (consume type → what one item adds).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class ItemUse
    {
        /// <summary>8004 {pkid} → {type, value}: the consume type used and what it added (orders, challenges,
        /// contribution, energy); one item is gone.</summary>
        [Command(8004)]
        static JsonObject use(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            long pkid = Session.readLong(pRequest, "pkid");
            Item item = p.items.Find(pItem => pItem.pkid == pkid);
            JsonObject proto = item == null ? null : pSession.server.data.find(4006, "itemData", "itemId", item.itemId);
            JsonObject consume = proto == null ? null : pSession.server.data.find(4014, "cosumeItemData", "id", Session.readInt(proto, "proId"));
            if (consume == null)
            {
                return Server.error(Server.failed, "no such item to use");
            }
            int type = Session.readInt(consume, "type");
            int value = Session.readInt(pSession.server.data.table("fastbuy")["itemUse"].AsObject(), type.ToString());
            if (value == 0)
            {
                return Server.error(Server.failed, "this item is not used from the bag");
            }
            p.takeItem(pkid);
            switch (type)
            {
                case 1: p.order += value; break;
                case 3: p.arenaCount += value; break;
                case 6: p.jungong += value; break;
                case 9: p.energy += value; break;
            }
            Update.pushStates(pSession, Update.playerState, Update.itemState);
            return new JsonObject { ["type"] = type, ["value"] = value };
        }

        /// <summary>The type the bag reads (ConsumeItemType): a consume item's (4006 type 9) from the consume-item
        /// table (4014), else the item table's (refine materials 10, runes 13-16).</summary>
        internal static int bagType(Server pServer, JsonObject pProto)
        {
            int type = pProto == null ? 0 : Session.readInt(pProto, "type");
            JsonObject consume = type == 9 ? pServer.data.find(4014, "cosumeItemData", "id", Session.readInt(pProto, "proId")) : null;
            return consume == null ? type : Session.readInt(consume, "type");
        }

        /// <summary>13005 → {updatePackage}: every item as changed (updateState 0), the ones gone as -1.</summary>
        [Command(13005)]
        static JsonObject update(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray list = new JsonArray();
            int order = 0;
            foreach (Item item in p.items)
            {
                JsonObject proto = pSession.server.data.find(4006, "itemData", "itemId", item.itemId);
                list.Add(new JsonObject
                {
                    ["updateState"] = 0,
                    ["pkid"] = item.pkid,
                    ["itemId"] = item.itemId,
                    ["order"] = order++,
                    ["count"] = item.count,
                    ["name"] = proto == null ? "" : Session.readString(proto, "name"),
                    ["des"] = proto == null ? "" : Session.readString(proto, "des"),
                    ["type"] = bagType(pSession.server, proto),
                    ["icon"] = proto == null ? "" : Session.readString(proto, "icon"),
                    ["proId"] = proto == null ? 0 : Session.readInt(proto, "proId")
                });
            }
            foreach (long pkid in p.removedItems)
            {
                list.Add(new JsonObject { ["updateState"] = -1, ["pkid"] = pkid });
            }
            p.removedItems.Clear();
            return new JsonObject { ["updatePackage"] = list };
        }
    }
}
