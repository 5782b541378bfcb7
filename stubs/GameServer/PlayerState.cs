// Stand-in for the game server's player records: one player per account, kept in memory, made from
// data/player.json (start values) and the prototype tables.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public class Hero
    {
        public long pkid;
        public int heroId;
        public int grade = 1;
        public int exp;
        public int expSum;
        public int reincarnLevel;
        public int potential;
        public int breakThroughCount;
        /// <summary>Seat in the army (0 = the leading hero), -1 when not in the army.</summary>
        public int order = -1;
    }

    public class Equip
    {
        public long id;
        public int equipId;
        /// <summary>The hero (prototype id) wearing it, 0 when none.</summary>
        public int heroId;
        public int grade = 1;
        public int refineLevel;
        public int refineValue;
        public int cosumeSilver;
    }

    public class HeroSkill
    {
        public long id;
        public int skillId;
        public int heroId;
        public int grade = 1;
        public int isInnate;
        public int position;
    }

    public class Item
    {
        public long pkid;
        public int itemId;
        public int count;
    }

    public class StageProgress
    {
        public int stageId;
        public int starCount;
        public int clgCount;
    }

    public class Mail
    {
        public long mailId;
        public int mailType = 1;
        public int funcType;
        public string title = "";
        public string content = "";
        public string itemList = "";
        public bool obtained;
        public string sendTime = "";
    }

    public class Wine
    {
        public int level;
        public int exp;
        /// <summary>When it was made (unix ms).</summary>
        public long time;
    }

    public partial class PlayerState
    {
        public string account;
        public long playerId;
        public string name = "";
        public bool cgDone;
        public bool hasRole;
        public int roleHeroId;
        // the guide modules the veteran start counts as done (player.json veteran guideModules)
        public JsonNode veteranGuides;

        public int level = 1;
        public int vipLevel;
        public int prestige;
        public int morale;
        public int gold;
        public int silver;
        public int order;
        public int maxOrder;
        public int energy;
        public int maxEnergy;
        public int skillPoint;
        public int beastToken;
        public int arenaCount;
        public int jungong;
        public bool firstCharge;
        public long lastRecover;
        public int mantraLevel = 1;
        public int mantraExp;

        public List<Hero> heroes = new List<Hero>();
        public List<Equip> equips = new List<Equip>();
        public List<HeroSkill> skills = new List<HeroSkill>();
        public List<Item> items = new List<Item>();
        /// <summary>Hero prototype id → soul count.</summary>
        public SortedDictionary<int, int> souls = new SortedDictionary<int, int>();
        /// <summary>Skill id → the count of each of its 8 pieces.</summary>
        public SortedDictionary<int, int[]> pieces = new SortedDictionary<int, int[]>();
        public List<StageProgress> stages = new List<StageProgress>();
        public List<Mail> mails = new List<Mail>();
        public List<int> boughtGifts = new List<int>();

        // what the check commands report (5090, 12000-12090, 20000); the daily counts start again each day
        public long createdAt;
        public string today = "";
        public int loginDays;
        public int loginRewardsTaken;
        public int visitCount;
        /// <summary>The start (unix ms) of the war window the player declared in, 0 when none.</summary>
        public long declaredWarAt;
        public int goldTreeShakes;
        /// <summary>The draws left today of each archery mode (1, 2, 3).</summary>
        public int[] shootLeft = new int[3];
        public List<Wine> wines = new List<Wine>();
        public int recruitLowFree;
        /// <summary>When (unix ms) the next free recruit of each kind comes; 0 = now.</summary>
        public long recruitLowFreeAt;
        public long recruitMiddleFreeAt;
        public long recruitHighFreeAt;
        public bool recruitMiddleDone;
        public bool recruitHighDone;
        /// <summary>All gold ever recharged (the VIP experience); no payment is served, so it stays 0.</summary>
        public int goldExp;

        private long nextId = 1;

        public long newId()
        {
            return nextId++;
        }

        /// <summary>The guide modules done, in order: CG (10100), name (10200), role (10300); all of the veteran start's.</summary>
        public JsonArray completedGuides()
        {
            if (veteranGuides != null)
            {
                return veteranGuides.DeepClone().AsArray();
            }
            JsonArray list = new JsonArray();
            if (cgDone)
            {
                list.Add(10100);
            }
            if (cgDone && name.Length > 0)
            {
                list.Add(10200);
            }
            if (cgDone && name.Length > 0 && hasRole)
            {
                list.Add(10300);
            }
            return list;
        }

        public static PlayerState create(Server pServer, string pAccount)
        {
            JsonObject setup = pServer.data.table("player");
            JsonObject start = setup["start"].AsObject();
            PlayerState player = new PlayerState();
            player.account = pAccount;
            player.playerId = pServer.nextPlayerId++;
            player.level = Session.readInt(start, "level", 1);
            player.vipLevel = Session.readInt(start, "vipLevel");
            player.gold = Session.readInt(start, "gold");
            player.silver = Session.readInt(start, "silver");
            player.order = Session.readInt(start, "order");
            player.maxOrder = Session.readInt(start, "maxOrder");
            player.energy = Session.readInt(start, "energy");
            player.maxEnergy = Session.readInt(start, "maxEnergy");
            player.skillPoint = Session.readInt(start, "skillPoint");
            player.beastToken = Session.readInt(start, "beastToken");
            player.arenaCount = Session.readInt(start, "arenaCount");
            player.jungong = Session.readInt(start, "jungong");
            player.morale = Session.readInt(start, "morale");
            player.lastRecover = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            player.createdAt = player.lastRecover;
            foreach (JsonNode node in pServer.data.table("activity")["cook"]["startWines"].AsArray())
            {
                player.wines.Add(new Wine { level = Session.readInt(node.AsObject(), "level"), exp = Session.readInt(node.AsObject(), "exp"), time = player.createdAt });
            }

            foreach (JsonNode node in setup["startItems"].AsArray())
            {
                player.addItem(Session.readInt(node.AsObject(), "itemId"), Session.readInt(node.AsObject(), "count"));
            }
            foreach (JsonNode node in setup["startSouls"].AsArray())
            {
                player.souls[Session.readInt(node.AsObject(), "heroId")] = Session.readInt(node.AsObject(), "soulCount");
            }
            foreach (JsonNode node in setup["startPieces"].AsArray())
            {
                int[] counts = new int[8];
                JsonArray countList = node["counts"].AsArray();
                for (int i = 0; i < counts.Length && i < countList.Count; i++)
                {
                    counts[i] = (int)countList[i];
                }
                player.pieces[Session.readInt(node.AsObject(), "skillId")] = counts;
            }
            // the first normal stage of the first chapter is open
            JsonObject firstChapter = pServer.data.prototypeList(4000, "chapters")[0].AsObject();
            int firstStage = int.MaxValue;
            foreach (JsonNode stage in firstChapter["stages"].AsArray())
            {
                if (Session.readInt(stage.AsObject(), "stage_stype") == 1)
                {
                    firstStage = Math.Min(firstStage, Session.readInt(stage.AsObject(), "id"));
                }
            }
            player.stages.Add(new StageProgress { stageId = firstStage });

            JsonObject welcome = setup["welcomeMail"].AsObject();
            player.mails.Add(new Mail
            {
                mailId = player.newId(),
                title = Session.readString(welcome, "title"),
                content = Session.readString(welcome, "content"),
                sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            });
            if (pServer.settings.start == "veteran")
            {
                // a veteran is past the CG, named by the account's typed user name (its id added if another has
                // that name), with the veteran's role made and the veteran start
                player.cgDone = true;
                player.name = pAccount.Split('_')[0];
                if (Guide.isTaken(pServer, player.name, player))
                {
                    player.name += player.playerId;
                }
                player.createRole(pServer, Session.readInt(setup["veteran"].AsObject(), "role"));
            }
            return player;
        }

        /// <summary>On login: counts a new login day and starts the daily counts again when the date changed.</summary>
        public void startDay(Server pServer)
        {
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            if (date == today)
            {
                return;
            }
            today = date;
            loginDays++;
            visitCount = 0;
            goldTreeShakes = 0;
            JsonArray modes = pServer.data.table("activity")["shootReward"]["modes"].AsArray();
            for (int i = 0; i < shootLeft.Length && i < modes.Count; i++)
            {
                shootLeft[i] = Session.readInt(modes[i].AsObject(), "dailyCount");
            }
            recruitLowFree = Session.readInt(pServer.data.table("recruit"), "lowFreePerDay");
            startTaskDay(pServer);
        }

        /// <summary>Makes the chosen role: the leading hero with its talent skill and the start equipment.</summary>
        public void createRole(Server pServer, int pHeroId)
        {
            hasRole = true;
            roleHeroId = pHeroId;
            Hero hero = addHero(pServer, pHeroId);
            hero.order = 0;
            foreach (JsonNode node in pServer.data.table("player")["roleEquips"].AsArray())
            {
                equips.Add(new Equip { id = newId(), equipId = (int)node, heroId = pHeroId });
            }
            foreach (JsonNode node in pServer.data.table("player")["startHeroes"].AsArray())
            {
                addHero(pServer, (int)node);
            }
            giveStartGear(pServer);
            if (pServer.settings.start == "veteran")
            {
                startVeteran(pServer, pServer.data.table("player")["veteran"].AsObject());
            }
        }

        /// <summary>A player well into the game, past the guide (its modules done): the level, every stage of the
        /// first chapters passed with three stars (the next chapter's first stage open, as a win opens it), the heroes
        /// raised by experience (the start ones by heroExp) and more of them, and the values, items and souls of the setup.</summary>
        private void startVeteran(Server pServer, JsonObject pSetup)
        {
            level = Session.readInt(pSetup, "level");
            veteranGuides = pSetup["guideModules"].DeepClone();
            JsonArray chapters = pServer.data.prototypeList(4000, "chapters");
            int i = 0;
            for (; i < chapters.Count && i < Session.readInt(pSetup, "passedChapters"); i++)
            {
                foreach (JsonNode stage in chapters[i]["stages"].AsArray())
                {
                    openStage(Session.readInt(stage.AsObject(), "id"));
                    findStage(Session.readInt(stage.AsObject(), "id")).starCount = 3;
                }
            }
            if (i < chapters.Count)
            {
                openStage(Session.readInt(chapters[i]["stages"][0].AsObject(), "id"));
            }
            foreach (Hero hero in heroes)
            {
                addExp(pServer, hero, Session.readInt(pSetup, "heroExp"));
            }
            foreach (JsonNode node in pSetup["heroes"].AsArray())
            {
                Hero hero = findHero(Session.readInt(node.AsObject(), "heroId"));
                if (hero == null)
                {
                    addExp(pServer, addHero(pServer, Session.readInt(node.AsObject(), "heroId")), Session.readInt(node.AsObject(), "exp"));
                }
            }
            heroes.ForEach(h => h.potential = Session.readInt(pSetup, "heroPotential"));
            foreach (var value in pSetup["values"].AsObject())
            {
                GetType().GetField(value.Key).SetValue(this, (int)value.Value);
            }
            foreach (JsonNode node in pSetup["items"].AsArray())
            {
                addItem(Session.readInt(node.AsObject(), "itemId"), Session.readInt(node.AsObject(), "count"));
            }
            foreach (JsonNode node in pSetup["souls"].AsArray())
            {
                souls[Session.readInt(node.AsObject(), "heroId")] = Session.readInt(node.AsObject(), "soulCount");
            }
        }

        /// <summary>Adds a hero out of the army, with its talent skill.</summary>
        public Hero addHero(Server pServer, int pHeroId)
        {
            Hero hero = new Hero { pkid = newId(), heroId = pHeroId };
            heroes.Add(hero);
            JsonObject proto = pServer.data.find(4001, "heros", "id", pHeroId);
            int talent = proto == null ? 0 : Session.readInt(proto, "defaultSkillId");
            if (talent != 0)
            {
                skills.Add(new HeroSkill { id = newId(), skillId = talent, heroId = pHeroId, isInnate = 1 });
            }
            return hero;
        }

        public void addItem(int pItemId, int pCount)
        {
            foreach (Item item in items)
            {
                if (item.itemId == pItemId)
                {
                    item.count += pCount;
                    return;
                }
            }
            items.Add(new Item { pkid = newId(), itemId = pItemId, count = pCount });
        }

        public Hero findHero(int pHeroId)
        {
            foreach (Hero hero in heroes)
            {
                if (hero.heroId == pHeroId)
                {
                    return hero;
                }
            }
            return null;
        }
    }
}
