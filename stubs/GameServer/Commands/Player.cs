// Stand-in for the game server: the player data loaded on entering the map (3010, 3011, 9000, 5005,
// 5010, 6000, 7000, 7007, 8000, 14000, 5000, 8002; 22000 in Task.cs), derived from the player's state.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    /// <summary>
    /// Each command reads pSession.player and the server's data tables and builds a new JSON reply
    /// without changing the player's state. Hero attributes come from HeroGrowth.attribute; only
    /// the army reply (5000) then adds equipment through addEquipValue. In addEquipValue, the
    /// equipment's type picks the stat it raises: 0 for ap, 1 for dp, 2 for hp, and any other type
    /// adds nothing. The army reply then works out power as ap + dp + hp / 5 + wl, using integer
    /// division: ap 100, dp 50, hp 503 and wl 30 give 100 + 50 + 100 + 30 = 280. Heroes with a
    /// negative order are left out, and equipJson and skillJson send heroId 0 as -1. baseAttribute
    /// gives 0 for every stat when the hero table has no entry for the hero.
    /// </summary>
    public static class Player
    {
        /// <summary>3010: the player's name, level and counters.</summary>
        [Command(3010)]
        static JsonObject playerData(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            return new JsonObject
            {
                ["playerId"] = p.playerId,
                ["name"] = p.name,
                ["lv"] = p.level,
                ["vipLv"] = p.vipLevel,
                ["prestige"] = p.prestige,
                ["morale"] = p.morale,
                ["gold"] = p.gold,
                ["silver"] = p.silver,
                ["curJl"] = p.order,
                ["curTl"] = p.energy,
                ["skillPoint"] = p.skillPoint,
                ["beastToken"] = p.beastToken,
                ["arenaCount"] = p.arenaCount,
                ["maxJl"] = p.maxOrder,
                ["maxTl"] = p.maxEnergy,
                ["firstCharge"] = p.firstCharge ? 1 : 0,
                ["lastRecover"] = p.lastRecover
            };
        }

        /// <summary>3011: contribution.</summary>
        [Command(3011)]
        static JsonObject contribution(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["jungong"] = pSession.player.jungong, ["recoverTime"] = 0 };
        }

        /// <summary>9000: the stages opened (in the list) and passed (stars).</summary>
        [Command(9000)]
        static JsonObject stages(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (StageProgress s in pSession.player.stages)
            {
                list.Add(new JsonObject { ["stageId"] = s.stageId, ["starCount"] = s.starCount, ["clgCount"] = s.clgCount });
            }
            return new JsonObject { ["progressList"] = list };
        }

        /// <summary>5005: the heroes with their base attributes.</summary>
        [Command(5005)]
        internal static JsonObject heroes(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (Hero h in pSession.player.heroes)
            {
                pSession.player.pendingTrain.TryGetValue(h.pkid, out int[] offer);
                list.Add(new JsonObject
                {
                    ["pkid"] = h.pkid,
                    ["heroId"] = h.heroId,
                    ["grade"] = h.grade,
                    ["reincarnLevel"] = h.reincarnLevel,
                    ["exp"] = h.exp,
                    ["expSum"] = h.expSum,
                    ["state"] = h.order >= 0 ? 1 : 0,
                    ["potential"] = h.potential,
                    ["isTraining"] = offer == null ? 0 : 1,
                    ["heroTraining"] = offer == null ? null : HeroGrowth.offerJson(offer),
                    ["breakThroughCount"] = h.breakThroughCount,
                    ["attr"] = HeroGrowth.attribute(pSession, h)
                });
            }
            return new JsonObject { ["heros"] = list };
        }

        /// <summary>5010: hero souls.</summary>
        [Command(5010)]
        static JsonObject heroSouls(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (var soul in pSession.player.souls)
            {
                list.Add(new JsonObject { ["pkid"] = soul.Key, ["heroId"] = soul.Key, ["soulCount"] = soul.Value });
            }
            return new JsonObject { ["heroSoulData"] = list };
        }

        /// <summary>6000: equipment.</summary>
        [Command(6000)]
        internal static JsonObject equipment(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (Equip e in pSession.player.equips)
            {
                JsonObject json = equipJson(e);
                json["cosumeSilver"] = e.cosumeSilver;
                list.Add(json);
            }
            return new JsonObject { ["equips"] = list };
        }

        /// <summary>7000: skills.</summary>
        [Command(7000)]
        internal static JsonObject skills(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (HeroSkill s in pSession.player.skills)
            {
                list.Add(skillJson(s));
            }
            return new JsonObject { ["skills"] = list };
        }

        /// <summary>7007: skill pieces, param1..param8 the count of each piece.</summary>
        [Command(7007)]
        static JsonObject pieces(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (var piece in pSession.player.pieces)
            {
                JsonObject json = new JsonObject { ["skillId"] = piece.Key };
                for (int i = 0; i < 8; i++)
                {
                    json["param" + (i + 1)] = piece.Value[i];
                }
                json["skillCount"] = 0;
                list.Add(json);
            }
            return new JsonObject { ["debrisList"] = list };
        }

        /// <summary>8000: the bag; names and icons come from the item table (4006), types as the bag reads them.</summary>
        [Command(8000)]
        static JsonObject items(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            int order = 0;
            foreach (Item item in pSession.player.items)
            {
                JsonObject proto = pSession.server.data.find(4006, "itemData", "itemId", item.itemId);
                list.Add(new JsonObject
                {
                    ["pkid"] = item.pkid,
                    ["itemId"] = item.itemId,
                    ["order"] = order++,
                    ["count"] = item.count,
                    ["name"] = proto == null ? "" : Session.readString(proto, "name"),
                    ["des"] = proto == null ? "" : Session.readString(proto, "des"),
                    ["type"] = ItemUse.bagType(pSession.server, proto),
                    ["icon"] = proto == null ? "" : Session.readString(proto, "icon"),
                    ["proId"] = proto == null ? 0 : Session.readInt(proto, "proId")
                });
            }
            return new JsonObject { ["packageData"] = list };
        }

        /// <summary>14000: mails.</summary>
        [Command(14000)]
        static JsonObject mails(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (Mail m in pSession.player.mails)
            {
                list.Add(new JsonObject
                {
                    ["mailId"] = m.mailId,
                    ["mailType"] = m.mailType,
                    ["funcType"] = m.funcType,
                    ["title"] = m.title,
                    ["content"] = m.content,
                    ["hasItem"] = m.itemList.Length > 0 ? 1 : 0,
                    ["obtainItem"] = m.obtained ? 1 : 0,
                    ["sendTime"] = m.sendTime,
                    ["itemList"] = m.itemList
                });
            }
            return new JsonObject { ["mailDatas"] = list };
        }

        /// <summary>5000: the army, seat by seat, with each hero's equipment, skills and final attributes.</summary>
        [Command(5000)]
        internal static JsonObject arrange(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray list = new JsonArray();
            foreach (Hero h in p.heroes)
            {
                if (h.order < 0)
                {
                    continue;
                }
                JsonArray equips = new JsonArray();
                JsonObject attr = HeroGrowth.attribute(pSession, h);
                foreach (Equip e in p.equips)
                {
                    if (e.heroId == h.heroId)
                    {
                        equips.Add(equipJson(e));
                        addEquipValue(pSession.server, e, attr);
                    }
                }
                JsonArray skillList = new JsonArray();
                foreach (HeroSkill s in p.skills)
                {
                    if (s.heroId == h.heroId)
                    {
                        skillList.Add(skillJson(s));
                    }
                }
                int power = (int)attr["ap"] + (int)attr["dp"] + (int)attr["hp"] / 5 + (int)attr["wl"];
                list.Add(new JsonObject
                {
                    ["pkid"] = h.pkid,
                    ["heroId"] = h.heroId,
                    ["order"] = h.order,
                    ["grade"] = h.grade,
                    ["exp"] = h.exp,
                    ["powerValue"] = power,
                    ["equips"] = equips,
                    ["skills"] = skillList,
                    ["relationIds"] = p.relationIds(pSession.server, h),
                    ["attr"] = attr
                });
            }
            // the open seats no hero takes yet
            for (int order = p.army().Count; order < p.openSeats(pSession.server); order++)
            {
                list.Add(new JsonObject { ["pkid"] = 0, ["heroId"] = -1, ["order"] = order });
            }
            return new JsonObject { ["heros"] = list };
        }

        /// <summary>8002: the gift goods of data/shop.json, marked when bought.</summary>
        [Command(8002)]
        static JsonObject giftGoods(Session pSession, JsonObject pRequest)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode node in pSession.server.data.table("shop")["merchandiseGiftData"].AsArray())
            {
                JsonObject goods = (JsonObject)node.DeepClone();
                goods["alreadyBuy"] = pSession.player.boughtGifts.Contains(Session.readInt(goods, "merchandiseId")) ? 1 : 0;
                list.Add(goods);
            }
            return new JsonObject { ["merchandiseGiftData"] = list };
        }

        /// <summary>The hero table's values grown by level: value + addition * (grade - 1).</summary>
        public static JsonObject baseAttribute(Server pServer, Hero pHero)
        {
            JsonObject proto = pServer.data.find(4001, "heros", "id", pHero.heroId);
            JsonObject attr = new JsonObject();
            foreach (string key in new[] { "ap", "dp", "hp", "wl" })
            {
                double value = 0;
                if (proto != null)
                {
                    value = (double)proto[key] + (double)proto[key + "Addtion"] * (pHero.grade - 1);
                }
                attr[key] = (int)Math.Round(value);
            }
            return attr;
        }

        // equipment type 0 adds attack, 1 defence, 2 health (the client's value signs)
        internal static void addEquipValue(Server pServer, Equip pEquip, JsonObject pAttr)
        {
            JsonObject proto = pServer.data.find(4002, "equips", "id", pEquip.equipId);
            if (proto == null)
            {
                return;
            }
            string[] keys = { "ap", "dp", "hp" };
            int type = Session.readInt(proto, "type");
            if (type >= 0 && type < keys.Length)
            {
                double value = (double)proto["value"] + (double)proto["addtion"] * (pEquip.grade - 1);
                pAttr[keys[type]] = (int)pAttr[keys[type]] + (int)Math.Round(value);
            }
        }

        public static JsonObject equipJson(Equip pEquip)
        {
            return new JsonObject
            {
                ["id"] = pEquip.id,
                ["equipId"] = pEquip.equipId,
                ["heroId"] = pEquip.heroId == 0 ? -1 : pEquip.heroId,
                ["grade"] = pEquip.grade,
                ["refineLevel"] = pEquip.refineLevel,
                ["refineValue"] = pEquip.refineValue
            };
        }

        public static JsonObject skillJson(HeroSkill pSkill)
        {
            return new JsonObject
            {
                ["id"] = pSkill.id,
                ["skillId"] = pSkill.skillId,
                ["heroId"] = pSkill.heroId == 0 ? -1 : pSkill.heroId,
                ["grade"] = pSkill.grade,
                ["isInnate"] = pSkill.isInnate,
                ["position"] = pSkill.position
            };
        }
    }
}
