// Stand-in for the game server: a hero's growth — training (5007 offer, 5008 accept or refuse), impart (5011
// preview, 5012 do), compose from souls (5006), breach (5009), decompose (5015), hero stars (3030 mantra, 3031
// upgrade), reincarnation (5016 check, 5017 do) and the soul update (13004) — from the player's state, the prototype tables and data/army.json.
using System;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class HeroGrowth
    {
        /// <summary>The hero's attributes: the table's, grown by level, plus what training added, raised by reincarnation.</summary>
        public static JsonObject attribute(Session pSession, Hero pHero)
        {
            JsonObject attr = Player.baseAttribute(pSession.server, pHero);
            pSession.player.addTrained(pHero, attr);
            // each reincarnation adds its share of the values
            int percent = Session.readInt(pSession.server.data.table("army")["reincarnate"].AsObject(), "percentPerLevel") * pHero.reincarnLevel;
            foreach (string key in new[] { "ap", "dp", "hp", "wl" })
            {
                attr[key] = (int)attr[key] * (100 + percent) / 100;
            }
            return attr;
        }

        private static JsonObject fail(string pMessage)
        {
            return Server.error(Server.failed, pMessage);
        }

        private static int color(Session pSession, int pHeroId)
        {
            JsonObject proto = pSession.server.data.find(4001, "heros", "id", pHeroId);
            return proto == null ? 0 : Session.readInt(proto, "color");
        }

        /// <summary>5007 {heroId, mode 0 once / 1 ten times, strengthen 0 contribution / 1 gold} → {heroId,
        /// militaryExploitCosume, goldCosume, heroTraining {potentialCosume, ap, dp, hp, wl}}: an offer, kept until 5008.</summary>
        [Command(5007)]
        static JsonObject train(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHero(Session.readInt(pRequest, "heroId"));
            if (hero == null)
            {
                return fail("no such hero");
            }
            JsonObject table = pSession.server.data.table("army")["train"].AsObject();
            int times = Session.readInt(pRequest, "mode") == 1 ? Session.readInt(table, "tenTimes") : 1;
            bool advanced = Session.readInt(pRequest, "strengthen") == 1;
            int jungong = advanced ? 0 : Session.readInt(table, "normalJungong") * times;
            int gold = advanced ? Session.readInt(table, "advancedGold") * times : 0;
            if (hero.potential < times)
            {
                return fail("not enough potential");
            }
            if (p.jungong < jungong || p.gold < gold)
            {
                return fail(advanced ? "not enough gold" : "not enough contribution");
            }
            p.jungong -= jungong;
            p.gold -= gold;
            // each training moves each value by up to 2 down (none when strengthened) or 3 up; health 5 times as much
            int[] offer = new int[5];
            for (int i = 0; i < 4; i++)
            {
                offer[i] = Random.Shared.Next(advanced ? 0 : -2 * times, 3 * times + 1) * (i == 2 ? 5 : 1);
            }
            offer[4] = times;
            p.pendingTrain[hero.pkid] = offer;
            Update.pushStates(pSession, Update.playerState);
            return new JsonObject
            {
                ["heroId"] = hero.heroId,
                ["militaryExploitCosume"] = jungong,
                ["goldCosume"] = gold,
                ["heroTraining"] = offerJson(offer)
            };
        }

        /// <summary>A training offer as heroTraining {potentialCosume, ap, dp, hp, wl}.</summary>
        internal static JsonObject offerJson(int[] pOffer)
        {
            return new JsonObject { ["potentialCosume"] = pOffer[4], ["ap"] = pOffer[0], ["dp"] = pOffer[1], ["hp"] = pOffer[2], ["wl"] = pOffer[3] };
        }

        /// <summary>5008 {heroId, operate 1 accept / 0 refuse} → {heroId, potential, attr}.</summary>
        [Command(5008)]
        static JsonObject trainProcess(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHero(Session.readInt(pRequest, "heroId"));
            int[] offer;
            if (hero == null || !p.pendingTrain.TryGetValue(hero.pkid, out offer))
            {
                return fail("no training to accept");
            }
            p.pendingTrain.Remove(hero.pkid);
            if (Session.readInt(pRequest, "operate") == 1)
            {
                int[] bonus;
                if (!p.trained.TryGetValue(hero.pkid, out bonus))
                {
                    p.trained[hero.pkid] = bonus = new int[4];
                }
                for (int i = 0; i < 4; i++)
                {
                    bonus[i] += offer[i];
                }
                hero.potential -= offer[4];
                pushHero(pSession, hero);
            }
            return new JsonObject { ["heroId"] = hero.heroId, ["potential"] = hero.potential, ["attr"] = attribute(pSession, hero) };
        }

        /// <summary>After a hero changed: the heroes' list, and the arrangement when it is in the army.</summary>
        private static void pushHero(Session pSession, Hero pHero)
        {
            Update.pushStates(pSession, Update.heroState);
            if (pHero.order >= 0)
            {
                pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            }
        }

        /// <summary>The experience an impart passes: the source's all, or the normal share of it.</summary>
        private static int impartExp(Session pSession, Hero pSource, bool pAdvanced)
        {
            return pAdvanced ? pSource.expSum : pSource.expSum * Session.readInt(pSession.server.data.table("army")["impart"].AsObject(), "normalPercent") / 100;
        }

        /// <summary>The level the target would reach with pExp more.</summary>
        private static int levelWith(Session pSession, Hero pTarget, int pExp)
        {
            Hero copy = new Hero { heroId = pTarget.heroId, grade = pTarget.grade, exp = pTarget.exp };
            pSession.player.addExp(pSession.server, copy, pExp);
            return copy.grade;
        }

        private static JsonObject impartPair(Session pSession, JsonObject pRequest, out Hero pSource, out Hero pTarget)
        {
            PlayerState p = pSession.player;
            pSource = p == null ? null : p.findHero(Session.readInt(pRequest, "srcHeroId"));
            pTarget = p == null ? null : p.findHero(Session.readInt(pRequest, "tarHeroId"));
            if (pSource == null || pTarget == null || pSource == pTarget || pSource.order >= 0 || pSource.expSum == 0)
            {
                return fail("no such pair of heroes (the source must be out of the army, with experience)");
            }
            return null;
        }

        /// <summary>5011 {srcHeroId, tarHeroId} → {normalLevel, normalExp, advancedLevel, advancedExp}: what each impart gives.</summary>
        [Command(5011)]
        static JsonObject impartPreview(Session pSession, JsonObject pRequest)
        {
            Hero source, target;
            JsonObject error = impartPair(pSession, pRequest, out source, out target);
            if (error != null)
            {
                return error;
            }
            int normal = impartExp(pSession, source, false);
            int advanced = impartExp(pSession, source, true);
            return new JsonObject
            {
                ["normalLevel"] = levelWith(pSession, target, normal),
                ["normalExp"] = normal,
                ["advancedLevel"] = levelWith(pSession, target, advanced),
                ["advancedExp"] = advanced
            };
        }

        private static JsonObject impartAttr(Session pSession, Hero pHero)
        {
            JsonObject attr = attribute(pSession, pHero);
            attr["level"] = pHero.grade;
            attr["potential"] = pHero.potential;
            return attr;
        }

        /// <summary>5012 {srcHeroId, tarHeroId, mode 0 normal / 1 for gold} → {srcHeroId, tarHeroId, oldAttr, newAttr}: the
        /// source's experience goes to the target, and the source is gone.</summary>
        [Command(5012)]
        static JsonObject impart(Session pSession, JsonObject pRequest)
        {
            Hero source, target;
            JsonObject error = impartPair(pSession, pRequest, out source, out target);
            if (error != null)
            {
                return error;
            }
            PlayerState p = pSession.player;
            bool advanced = Session.readInt(pRequest, "mode") == 1;
            int gold = advanced ? Session.readInt(pSession.server.data.table("army")["impart"].AsObject(), "advancedGold") : 0;
            if (p.gold < gold)
            {
                return fail("not enough gold");
            }
            p.gold -= gold;
            JsonObject old = impartAttr(pSession, target);
            p.addExp(pSession.server, target, impartExp(pSession, source, advanced));
            p.heroes.Remove(source);
            p.heroesGone.Add(source.pkid);
            p.removeSkills(s => s.heroId == source.heroId);
            Update.pushStates(pSession, Update.playerState, Update.skillState);
            pushHero(pSession, target);
            return new JsonObject { ["srcHeroId"] = source.heroId, ["tarHeroId"] = target.heroId, ["oldAttr"] = old, ["newAttr"] = impartAttr(pSession, target) };
        }

        /// <summary>5006 {heroId} → {heroId, soulCount, attr}: the hero made of its souls (4012 needCount).</summary>
        [Command(5006)]
        static JsonObject compose(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            int heroId = Session.readInt(pRequest, "heroId");
            JsonObject soul = p == null ? null : pSession.server.data.find(4012, "heroSoulData", "heroId", heroId);
            if (soul == null || p.findHero(heroId) != null)
            {
                return fail("no such hero to compose");
            }
            int need = Session.readInt(soul, "needCount");
            if (p.soulCount(heroId) < need)
            {
                return fail("not enough souls");
            }
            p.takeSouls(heroId, need);
            Hero hero = p.addHero(pSession.server, heroId);
            Update.pushStates(pSession, Update.heroState, 5, Update.skillState);
            return new JsonObject { ["heroId"] = heroId, ["soulCount"] = p.soulCount(heroId), ["attr"] = attribute(pSession, hero) };
        }

        /// <summary>5009 {heroId} → {heroId, soulCount, potential, breakThroughCount}: the next breach of the hero's
        /// colour (4017) for its souls.</summary>
        [Command(5009)]
        static JsonObject breach(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHero(Session.readInt(pRequest, "heroId"));
            if (hero == null)
            {
                return fail("no such hero");
            }
            JsonObject step = null;
            foreach (JsonNode node in pSession.server.data.prototypeList(4017, "breakThroughDataList"))
            {
                if (Session.readInt(node.AsObject(), "color") == color(pSession, hero.heroId) && Session.readInt(node.AsObject(), "breakCount") == hero.breakThroughCount + 1)
                {
                    step = node.AsObject();
                }
            }
            if (step == null)
            {
                return fail("no more breach");
            }
            int need = Session.readInt(step, "needSoul");
            if (p.soulCount(hero.heroId) < need)
            {
                return fail("not enough souls");
            }
            p.takeSouls(hero.heroId, need);
            hero.breakThroughCount++;
            hero.potential += Session.readInt(step, "getPotential");
            Update.pushStates(pSession, Update.heroState, 5);
            return new JsonObject { ["heroId"] = hero.heroId, ["soulCount"] = p.soulCount(hero.heroId), ["potential"] = hero.potential, ["breakThroughCount"] = hero.breakThroughCount };
        }

        /// <summary>5015 {pkid} → {}: a hero out of the army goes, leaving souls of itself by its colour.</summary>
        [Command(5015)]
        static JsonObject decompose(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHeroByPkid(Session.readLong(pRequest, "pkid"));
            if (hero == null || hero.order >= 0 || hero.heroId == p.roleHeroId)
            {
                return fail("no such hero out of the army");
            }
            p.heroes.Remove(hero);
            p.heroesGone.Add(hero.pkid);
            p.removeSkills(s => s.heroId == hero.heroId);
            JsonArray bySoul = pSession.server.data.table("army")["decomposeSoulsByColor"].AsArray();
            int c = color(pSession, hero.heroId);
            int count = c < bySoul.Count ? (int)bySoul[c] : 0;
            if (count > 0)
            {
                p.souls[hero.heroId] = p.soulCount(hero.heroId) + count;
            }
            Update.pushStates(pSession, Update.heroState, 5, Update.skillState);
            return new JsonObject { ["pkid"] = hero.pkid, ["heroId"] = hero.heroId, ["soulCount"] = count };
        }

        /// <summary>13004 → {updateSouls}: every soul as changed (0), the used-up ones as gone (-1).</summary>
        [Command(13004)]
        static JsonObject soulUpdate(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray list = new JsonArray();
            foreach (int gone in p.soulsGone)
            {
                if (!p.souls.ContainsKey(gone))
                {
                    list.Add(new JsonObject { ["updateState"] = -1, ["pkid"] = gone });
                }
            }
            p.soulsGone.Clear();
            foreach (var soul in p.souls)
            {
                list.Add(new JsonObject { ["updateState"] = 0, ["pkid"] = soul.Key, ["heroId"] = soul.Key, ["soulCount"] = soul.Value });
            }
            return new JsonObject { ["updateSouls"] = list };
        }

        /// <summary>3030 → {level, exp}: the hero stars (mantra).</summary>
        [Command(3030)]
        static JsonObject mantra(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            return new JsonObject { ["level"] = p.mantraLevel, ["exp"] = p.mantraExp };
        }

        /// <summary>3031 {mode, heros [{heroId, count}], souls [{heroId, count}]} → {}: the heroes (out of the army) and
        /// souls given up turn into mantra experience by their colour (4016 transformList); the level rises by needExp.</summary>
        [Command(3031)]
        static JsonObject mantraUpgrade(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            JsonArray heroList = pRequest["heros"] as JsonArray ?? new JsonArray();
            JsonArray soulList = pRequest["souls"] as JsonArray ?? new JsonArray();
            foreach (JsonNode node in heroList)
            {
                Hero hero = p.findHero(Session.readInt(node.AsObject(), "heroId"));
                if (hero == null || hero.order >= 0 || hero.heroId == p.roleHeroId)
                {
                    return fail("no such hero out of the army");
                }
            }
            foreach (JsonNode node in soulList)
            {
                if (p.soulCount(Session.readInt(node.AsObject(), "heroId")) < Session.readInt(node.AsObject(), "count"))
                {
                    return fail("not enough souls");
                }
            }
            if (heroList.Count + soulList.Count == 0)
            {
                return fail("nothing given");
            }
            int exp = 0;
            foreach (JsonNode node in heroList)
            {
                Hero hero = p.findHero(Session.readInt(node.AsObject(), "heroId"));
                exp += transformExp(pSession, hero.heroId, "hero");
                p.heroes.Remove(hero);
                p.heroesGone.Add(hero.pkid);
                p.removeSkills(s => s.heroId == hero.heroId);
            }
            foreach (JsonNode node in soulList)
            {
                int heroId = Session.readInt(node.AsObject(), "heroId");
                int count = Session.readInt(node.AsObject(), "count");
                exp += transformExp(pSession, heroId, "soul") * count;
                p.takeSouls(heroId, count);
            }
            p.mantraExp += exp;
            JsonObject level;
            while ((level = pSession.server.data.find(4016, "jiangHunDataList", "level", p.mantraLevel)) != null
                && Session.readInt(level, "needExp") > 0 && p.mantraExp >= Session.readInt(level, "needExp")
                && pSession.server.data.find(4016, "jiangHunDataList", "level", p.mantraLevel + 1) != null)
            {
                p.mantraExp -= Session.readInt(level, "needExp");
                p.mantraLevel++;
            }
            Update.pushStates(pSession, Update.heroState, 5, Update.skillState);
            return new JsonObject { ["level"] = p.mantraLevel, ["exp"] = p.mantraExp };
        }

        private static int transformExp(Session pSession, int pHeroId, string pKey)
        {
            JsonObject row = pSession.server.data.find(4016, "transformList", "startLevel", color(pSession, pHeroId));
            return row == null ? 0 : Session.readInt(row, pKey);
        }

        /// <summary>The hero's next reincarnation (4001 reincarnList), or null.</summary>
        private static JsonObject nextReincarnation(Session pSession, Hero pHero)
        {
            JsonObject proto = pSession.server.data.find(4001, "heros", "id", pHero.heroId);
            foreach (JsonNode node in proto == null ? new JsonArray() : proto["reincarnList"].AsArray())
            {
                if (Session.readInt(node.AsObject(), "reincarnLevel") == pHero.reincarnLevel + 1)
                {
                    return node.AsObject();
                }
            }
            return null;
        }

        /// <summary>5016 {pkid} → {pkid, oldAttr, newAttr}: the hero's attributes now and after its next reincarnation,
        /// while the hero's reincarnList (4001) has a row for it.</summary>
        [Command(5016)]
        static JsonObject reincarnateCheck(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHeroByPkid(Session.readLong(pRequest, "pkid"));
            if (hero == null)
            {
                return fail("no such hero");
            }
            if (nextReincarnation(pSession, hero) == null)
            {
                return fail("no more reincarnation");
            }
            JsonObject old = attribute(pSession, hero);
            hero.reincarnLevel++;
            JsonObject next = attribute(pSession, hero);
            hero.reincarnLevel--;
            return new JsonObject { ["pkid"] = hero.pkid, ["oldAttr"] = old, ["newAttr"] = next };
        }

        /// <summary>5017 {pkid} → {pkid, reincarnLevel, attr}: the next reincarnation, for the hero level and the items
        /// its row asks (cards and runes, data/army.json reincarnate.items).</summary>
        [Command(5017)]
        static JsonObject reincarnate(Session pSession, JsonObject pRequest)
        {
            PlayerState p = pSession.player;
            Hero hero = p == null ? null : p.findHeroByPkid(Session.readLong(pRequest, "pkid"));
            JsonObject step = hero == null ? null : nextReincarnation(pSession, hero);
            if (step == null)
            {
                return fail("no more reincarnation");
            }
            if (hero.grade < Session.readInt(step, "needHeroLevel"))
            {
                return fail("the hero's level is too low");
            }
            JsonObject items = pSession.server.data.table("army")["reincarnate"]["items"].AsObject();
            foreach (var need in items)
            {
                Item item = p.items.Find(i => i.itemId == (int)need.Value);
                if ((item == null ? 0 : item.count) < Session.readInt(step, need.Key))
                {
                    return fail("not enough items");
                }
            }
            foreach (var need in items)
            {
                p.items.Find(i => i.itemId == (int)need.Value).count -= Session.readInt(step, need.Key);
            }
            foreach (Item gone in p.items.FindAll(i => i.count <= 0))
            {
                p.items.Remove(gone);
                p.removedItems.Add(gone.pkid);
            }
            hero.reincarnLevel++;
            Update.pushStates(pSession, Update.itemState);
            pushHero(pSession, hero);
            return new JsonObject { ["pkid"] = hero.pkid, ["reincarnLevel"] = hero.reincarnLevel, ["attr"] = attribute(pSession, hero) };
        }
    }
}
