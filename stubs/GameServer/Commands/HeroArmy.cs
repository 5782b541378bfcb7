// Stand-in for the game server: arranging the army (5001 add a hero to the next open seat, 5002 put a hero in an
// occupied seat, 5004 new seats for the army's heroes), from the player's state and data/army.json.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class HeroArmy
    {
        /// <summary>The hero's equipment and skills: the lists of the add and change answers.</summary>
        private static JsonObject heroWithGear(PlayerState pPlayer, Hero pHero)
        {
            JsonArray equips = new JsonArray();
            foreach (Equip e in pPlayer.equips.FindAll(e => e.heroId == pHero.heroId))
            {
                equips.Add(Player.equipJson(e));
            }
            JsonArray skills = new JsonArray();
            foreach (HeroSkill s in pPlayer.skills.FindAll(s => s.heroId == pHero.heroId))
            {
                skills.Add(Player.skillJson(s));
            }
            return new JsonObject { ["heroId"] = pHero.heroId, ["grade"] = pHero.grade, ["exp"] = pHero.exp, ["order"] = pHero.order, ["equips"] = equips, ["skills"] = skills };
        }

        /// <summary>After the army changed: the new arrangement (5000) and the heroes' list (state 4).</summary>
        private static void pushArmy(Session pSession)
        {
            pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            Update.pushStates(pSession, Update.heroState);
        }

        /// <summary>5001 {heroId} → the hero with its gear and its seat, the next open one.</summary>
        [Command(5001)]
        static JsonObject add(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHero(Session.readInt(pRequest, "heroId"));
            if (hero == null || hero.order >= 0)
            {
                return Server.error(Server.failed, "no such hero out of the army");
            }
            int taken = p.army().Count;
            if (taken >= p.openSeats(pSession.server))
            {
                return Server.error(Server.failed, "no open seat");
            }
            hero.order = taken;
            pushArmy(pSession);
            return heroWithGear(p, hero);
        }

        /// <summary>5002 {heroId, order} → the hero now in that seat, with the gear the hero before it wore.</summary>
        [Command(5002)]
        static JsonObject change(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHero(Session.readInt(pRequest, "heroId"));
            int order = Session.readInt(pRequest, "order", -1);
            Hero old = p == null ? null : p.army().Find(h => h.order == order);
            if (hero == null || hero.order >= 0 || old == null)
            {
                return Server.error(Server.failed, "no such hero out of the army or no hero in that seat");
            }
            hero.order = order;
            old.order = -1;
            foreach (Equip e in p.equips.FindAll(e => e.heroId == old.heroId))
            {
                e.heroId = hero.heroId;
            }
            foreach (HeroSkill s in p.skills.FindAll(s => s.heroId == old.heroId && s.isInnate == 0))
            {
                s.heroId = hero.heroId;
            }
            pushArmy(pSession);
            Update.pushStates(pSession, Update.equipmentState, Update.skillState);
            return heroWithGear(p, hero);
        }

        /// <summary>5004 {list [{id (pkid), order}]} → {redirectCmd 5000}: the client asks for the arrangement again.</summary>
        [Command(5004)]
        static JsonObject switchSeats(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray list = pRequest["list"] as JsonArray;
            if (p == null || list == null)
            {
                return Server.error(Server.failed, "no seats sent");
            }
            Dictionary<Hero, int> seats = new Dictionary<Hero, int>();
            HashSet<int> orders = new HashSet<int>();
            foreach (JsonNode node in list)
            {
                Hero hero = p.findHeroByPkid(Session.readLong(node.AsObject(), "id"));
                int order = Session.readInt(node.AsObject(), "order", -1);
                if (hero == null || hero.order < 0 || order < 0 || order >= p.openSeats(pSession.server) || !orders.Add(order))
                {
                    return Server.error(Server.failed, "not a seating of the army");
                }
                seats[hero] = order;
            }
            foreach (var seat in seats)
            {
                seat.Key.order = seat.Value;
            }
            return new JsonObject { ["redirectCmd"] = 5000 };
        }
    }
}
