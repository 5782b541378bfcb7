// Stand-in for the game server: equipment (6002 equip, 6003 take off, 6004 change, 6005 enhance, 6006 sell,
// 6007 refine), from the player's state and the equipment (4002), enhance (4013), refine (4008, 4015) and item
// (4006) tables. A change to what a hero wears pushes the arrangement (5000); each change pushes 13000.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Equipment
    {
        private static JsonObject proto(Session pSession, Equip pEquip)
        {
            return pSession.server.data.find(4002, "equips", "id", pEquip.equipId);
        }

        private static int type(Session pSession, Equip pEquip)
        {
            return Session.readInt(proto(pSession, pEquip), "type");
        }

        /// <summary>After a hero's equipment changed: the arrangement (5000) and the equipment list (state 1).</summary>
        private static void pushWorn(Session pSession)
        {
            pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            Update.pushStates(pSession, Update.equipmentState);
        }

        /// <summary>The army hero of the request's heroId, or null.</summary>
        private static Hero armyHero(PlayerState pPlayer, JsonObject pRequest)
        {
            Hero hero = pPlayer == null ? null : pPlayer.findHero(Session.readInt(pRequest, "heroId"));
            return hero != null && hero.order >= 0 ? hero : null;
        }

        /// <summary>6002 {heroId, id} → {heroId, nEquip}: a piece put on a hero whose slot of its kind is free (taken
        /// off the hero who wore it, if any).</summary>
        [Command(6002)]
        static JsonObject add(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = armyHero(p, pRequest);
            Equip equip = p == null ? null : p.findEquip(Session.readLong(pRequest, "id"));
            if (hero == null || equip == null || equip.heroId == hero.heroId)
            {
                return Server.error(Server.failed, "no such equipment or hero in the army");
            }
            if (p.equips.Exists(e => e.heroId == hero.heroId && type(pSession, e) == type(pSession, equip)))
            {
                return Server.error(Server.failed, "the hero wears one of that kind already");
            }
            equip.heroId = hero.heroId;
            pushWorn(pSession);
            return new JsonObject { ["heroId"] = hero.heroId, ["nEquip"] = Player.equipJson(equip) };
        }

        /// <summary>6004 {heroId, srcId, modId} → {heroId, nEquip, oEquip}: the hero's piece swapped for another of its kind.</summary>
        [Command(6004)]
        static JsonObject change(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = armyHero(p, pRequest);
            Equip old = p == null ? null : p.findEquip(Session.readLong(pRequest, "srcId"));
            Equip equip = p == null ? null : p.findEquip(Session.readLong(pRequest, "modId"));
            if (hero == null || old == null || equip == null || old.heroId != hero.heroId || equip == old)
            {
                return Server.error(Server.failed, "no such equipment on the hero");
            }
            if (type(pSession, old) != type(pSession, equip))
            {
                return Server.error(Server.failed, "not the same kind of equipment");
            }
            // a piece another hero wore goes to that hero's empty slot: the two swap
            old.heroId = equip.heroId;
            equip.heroId = hero.heroId;
            pushWorn(pSession);
            return new JsonObject { ["heroId"] = hero.heroId, ["nEquip"] = Player.equipJson(equip), ["oEquip"] = Player.equipJson(old) };
        }

        /// <summary>6003 {heroId, equipPkid} → {equip}: the piece taken off.</summary>
        [Command(6003)]
        static JsonObject unload(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = armyHero(p, pRequest);
            Equip equip = p == null ? null : p.findEquip(Session.readLong(pRequest, "equipPkid"));
            if (hero == null || equip == null || equip.heroId != hero.heroId)
            {
                return Server.error(Server.failed, "no such equipment on the hero");
            }
            equip.heroId = 0;
            pushWorn(pSession);
            return new JsonObject { ["equip"] = Player.equipJson(equip) };
        }

        /// <summary>6005 {pkid} → {oldLevel, upgrade, newLevel}: one level up for the silver of the enhance table.</summary>
        [Command(6005)]
        static JsonObject enhance(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Equip equip = p == null ? null : p.findEquip(Session.readLong(pRequest, "pkid"));
            if (equip == null)
            {
                return Server.error(Server.failed, "no such equipment");
            }
            int cost = enhanceCost(pSession, equip);
            if (cost <= 0)
            {
                return Server.error(Server.failed, "the equipment is at its highest level");
            }
            if (p.silver < cost)
            {
                return Server.error(Server.failed, "not enough silver");
            }
            p.silver -= cost;
            equip.cosumeSilver += cost;
            equip.grade++;
            if (equip.heroId != 0)
            {
                pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            }
            Update.pushStates(pSession, Update.playerState, Update.equipmentState);
            return new JsonObject { ["oldLevel"] = equip.grade - 1, ["upgrade"] = 1, ["newLevel"] = equip.grade };
        }

        /// <summary>The silver of the next level: the enhance table's row of the level and kind, by quality; 0 when none.</summary>
        private static int enhanceCost(Session pSession, Equip pEquip)
        {
            string[] qualities = { "white", "green", "blue", "purple" };
            int quality = Session.readInt(proto(pSession, pEquip), "color");
            foreach (JsonNode node in pSession.server.data.prototypeList(4013, "equipUpgradeCosumeData"))
            {
                JsonObject row = node.AsObject();
                if (Session.readInt(row, "level") == pEquip.grade && Session.readInt(row, "type") == type(pSession, pEquip) && quality >= 1 && quality <= 4)
                {
                    return Session.readInt(row, qualities[quality - 1]);
                }
            }
            return 0;
        }

        /// <summary>6006 {ids} → {silver, sellIds}: spare pieces sold for half their price and the silver spent on them.</summary>
        [Command(6006)]
        static JsonObject sell(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray ids = pRequest["ids"] as JsonArray;
            if (p == null || ids == null || ids.Count == 0)
            {
                return Server.error(Server.failed, "nothing to sell");
            }
            List<Equip> sold = new List<Equip>();
            foreach (JsonNode node in ids)
            {
                Equip equip = p.findEquip((long)node);
                if (equip == null || equip.heroId != 0 || sold.Contains(equip))
                {
                    return Server.error(Server.failed, "only spare equipment can be sold");
                }
                sold.Add(equip);
            }
            int silver = 0;
            JsonArray sellIds = new JsonArray();
            foreach (Equip equip in sold)
            {
                silver += (Session.readInt(proto(pSession, equip), "silver") + equip.cosumeSilver) / 2;
                sellIds.Add(equip.id);
                p.equips.Remove(equip);
            }
            p.silver += silver;
            Update.pushStates(pSession, Update.playerState, Update.equipmentState);
            return new JsonObject { ["silver"] = silver, ["sellIds"] = sellIds };
        }

        /// <summary>6007 {equipPkid, props [{itemId, count}]} → {equip}: refine materials from the bag add their value to
        /// the refine value; the level is the highest whose total need (4015, by quality) it reaches, up to 10.</summary>
        [Command(6007)]
        static JsonObject refine(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Equip equip = p == null ? null : p.findEquip(Session.readLong(pRequest, "equipPkid"));
            JsonArray props = pRequest["props"] as JsonArray;
            if (equip == null || props == null || props.Count == 0)
            {
                return Server.error(Server.failed, "no equipment or no materials");
            }
            int value = 0;
            foreach (JsonNode node in props)
            {
                int itemId = Session.readInt(node.AsObject(), "itemId");
                int count = Session.readInt(node.AsObject(), "count");
                Item item = p.items.Find(i => i.itemId == itemId);
                JsonObject itemProto = pSession.server.data.find(4006, "itemData", "itemId", itemId);
                JsonObject material = itemProto == null ? null : pSession.server.data.find(4008, "materialData", "materialId", Session.readInt(itemProto, "proId"));
                if (item == null || item.count < count || count <= 0 || material == null)
                {
                    return Server.error(Server.failed, "not enough refine materials");
                }
                value += Session.readInt(material, "value") * count;
            }
            foreach (JsonNode node in props)
            {
                p.addItem(Session.readInt(node.AsObject(), "itemId"), -Session.readInt(node.AsObject(), "count"));
            }
            p.removedItems.AddRange(p.items.FindAll(i => i.count <= 0).ConvertAll(i => i.pkid));
            p.items.RemoveAll(i => i.count <= 0);
            string quality = Session.readInt(proto(pSession, equip), "color") >= 4 ? "purple" : "blue";
            equip.refineValue += value;
            while (equip.refineLevel < 10)
            {
                JsonObject need = pSession.server.data.find(4015, "refineExpList", "level", equip.refineLevel + 1);
                if (need == null || equip.refineValue < Session.readInt(need, quality))
                {
                    break;
                }
                equip.refineLevel++;
            }
            Update.pushStates(pSession, PlayerState.servedStates(pSession.server, new List<int> { Update.equipmentState, Update.itemState }));
            return new JsonObject { ["equip"] = Player.equipJson(equip) };
        }
    }
}
