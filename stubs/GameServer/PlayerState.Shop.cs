// Stand-in for the game server's player records: what the shop, VIP, recharge, task, glory, sign-in and
// login-reward commands keep of a player.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public class RechargeOrder
    {
        public string orderId;
        public int goodsId;
        /// <summary>0 made, waiting for payment; 3 cancelled. No payment is ever confirmed.</summary>
        public int orderState;
    }

    public partial class PlayerState
    {
        /// <summary>The items used up or gone since the last item update (13005).</summary>
        public List<long> removedItems = new List<long>();
        public List<int> boughtVipGifts = new List<int>();
        public List<RechargeOrder> orders = new List<RechargeOrder>();
        /// <summary>Task type → what the player did of it (PlayerState.Tasks.cs), the daily types today.</summary>
        public Dictionary<int, int> taskProgress = new Dictionary<int, int>();
        public List<int> tasksTaken = new List<int>();
        /// <summary>The glories earned: glory id → when (unix ms).</summary>
        public SortedDictionary<int, long> glories = new SortedDictionary<int, long>();
        public int signInTotal;
        public int signInSeriate;
        /// <summary>The date (yyyy-MM-dd) of the last sign-in.</summary>
        public string signInDate = "";

        /// <summary>Gives a reward: item 1 is silver, 2 gold, any other goes into the bag.</summary>
        public void give(int pItemId, int pCount)
        {
            if (pItemId == 1)
            {
                silver += pCount;
            }
            else if (pItemId == 2)
            {
                gold += pCount;
            }
            else
            {
                addItem(pItemId, pCount);
            }
        }

        /// <summary>Gives each {itemId, count} of the list; gives back the list as the client's getItemData.</summary>
        public JsonArray giveAll(JsonArray pItems)
        {
            JsonArray got = new JsonArray();
            foreach (JsonNode node in pItems)
            {
                int itemId = Session.readInt(node.AsObject(), "itemId");
                int count = Session.readInt(node.AsObject(), "count");
                give(itemId, count);
                got.Add(new JsonObject { ["itemId"] = itemId, ["itemLevel"] = 1, ["count"] = count });
            }
            return got;
        }

        /// <summary>Takes one of the bag's item pPkid; false when there is none.</summary>
        public bool takeItem(long pPkid)
        {
            Item item = items.Find(pItem => pItem.pkid == pPkid);
            if (item == null || item.count <= 0)
            {
                return false;
            }
            item.count--;
            if (item.count == 0)
            {
                items.Remove(item);
                removedItems.Add(pPkid);
            }
            return true;
        }

        public bool signedInToday()
        {
            return signInDate == DateTime.Now.ToString("yyyy-MM-dd");
        }
    }
}
