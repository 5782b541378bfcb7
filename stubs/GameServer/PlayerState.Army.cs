// Stand-in for the game server's player records, army part: the seats the player's level opens, and the
// heroes in them.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        /// <summary>The seats open at the player's level (data/army.json seatOpenLevels).</summary>
        public int openSeats(Server pServer)
        {
            return openSeats(pServer, level);
        }

        /// <summary>The seats open at pLevel.</summary>
        public int openSeats(Server pServer, int pLevel)
        {
            int count = 0;
            foreach (JsonNode node in pServer.data.table("army")["seatOpenLevels"].AsArray())
            {
                if ((int)node <= pLevel)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>The heroes in the army, by seat.</summary>
        public List<Hero> army()
        {
            List<Hero> list = heroes.FindAll(h => h.order >= 0);
            list.Sort((a, b) => a.order.CompareTo(b.order));
            return list;
        }

        /// <summary>The relations (4004) of an army hero that light: of type 1 (same land) when another hero of the army is
        /// of the hero's country (4001).</summary>
        public System.Text.Json.Nodes.JsonArray relationIds(Server pServer, Hero pHero)
        {
            System.Text.Json.Nodes.JsonArray ids = new System.Text.Json.Nodes.JsonArray();
            int country = Session.readInt(pServer.data.find(4001, "heros", "id", pHero.heroId), "country");
            bool sameLand = army().Exists(h => h != pHero && Session.readInt(pServer.data.find(4001, "heros", "id", h.heroId), "country") == country);
            foreach (System.Text.Json.Nodes.JsonNode node in pServer.data.prototypeList(4004, "relations"))
            {
                if (Session.readInt(node.AsObject(), "heroId") == pHero.heroId && Session.readInt(node.AsObject(), "type") == 1 && sameLand && pHero.order >= 0)
                {
                    ids.Add(Session.readInt(node.AsObject(), "id"));
                }
            }
            return ids;
        }

                public Hero findHeroByPkid(long pPkid)
        {
            return heroes.Find(h => h.pkid == pPkid);
        }

        /// <summary>Hero pkid → the attributes training added (ap, dp, hp, wl).</summary>
        public Dictionary<long, int[]> trained = new Dictionary<long, int[]>();
        /// <summary>Hero pkid → the training offered and not yet accepted or refused (ap, dp, hp, wl, potential).</summary>
        public Dictionary<long, int[]> pendingTrain = new Dictionary<long, int[]>();
        /// <summary>The souls used up since the last soul update (13004 reports them gone).</summary>
        public List<int> soulsGone = new List<int>();
        /// <summary>The heroes (pkid) gone since the last hero update (13003 reports them gone).</summary>
        public List<long> heroesGone = new List<long>();

        public void addTrained(Hero pHero, JsonObject pAttr)
        {
            int[] bonus;
            if (trained.TryGetValue(pHero.pkid, out bonus))
            {
                string[] keys = { "ap", "dp", "hp", "wl" };
                for (int i = 0; i < keys.Length; i++)
                {
                    pAttr[keys[i]] = (int)pAttr[keys[i]] + bonus[i];
                }
            }
        }

        public int soulCount(int pHeroId)
        {
            int count;
            return souls.TryGetValue(pHeroId, out count) ? count : 0;
        }

        public void takeSouls(int pHeroId, int pCount)
        {
            souls[pHeroId] = soulCount(pHeroId) - pCount;
            if (souls[pHeroId] <= 0)
            {
                souls.Remove(pHeroId);
                soulsGone.Add(pHeroId);
            }
        }

        /// <summary>Adds experience: levels up while the hero's exp table (4005) says so.</summary>
        public void addExp(Server pServer, Hero pHero, int pExp)
        {
            pHero.exp += pExp;
            pHero.expSum += pExp;
            int need;
            while ((need = expToNext(pServer, pHero.heroId, pHero.grade)) > 0 && pHero.exp >= need)
            {
                pHero.exp -= need;
                pHero.grade++;
            }
        }

        public static int expToNext(Server pServer, int pHeroId, int pGrade)
        {
            JsonObject proto = pServer.data.find(4001, "heros", "id", pHeroId);
            JsonObject table = pServer.data.find(4005, "expData", "expId", proto == null ? 0 : Session.readInt(proto, "expId"));
            foreach (JsonNode node in table == null ? new JsonArray() : table["expList"].AsArray())
            {
                if (Session.readInt(node.AsObject(), "level") == pGrade)
                {
                    return Session.readInt(node.AsObject(), "exp");
                }
            }
            return 0;
        }
    }
}
