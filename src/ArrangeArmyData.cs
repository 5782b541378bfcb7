/*
 * Army arrangement: parseArrangeData turns the server's hero list into ArrangeHero seats,
 * repairing duplicate or gapped order values, and for occupied seats it also reads equipment,
 * skills, relation IDs and final attributes. The static lookups on ArrangeData then scan the copy
 * held in the GameData singleton, where heroId -1 marks an empty seat. While not logged in, the
 * requester always asks the server for arrangement data. After login it asks only when that
 * command's update flag is set, and otherwise raises the event so listeners reuse the cached data.
 * Seat switches send an array of id and order pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ArrangeData {
    public List<ArrangeHero> arrangeHeroes;

    /// <summary>
    /// Copies the equipment of every seat whose heroId matches into a new list, so callers can
    /// change the result without touching the seats; an unknown ID gives an empty list.
    /// </summary>
    public static List<PlayerEquipment> getEquipmentsOfHeroID(int pHeroID)
    {
        List<PlayerEquipment> equipments = new List<PlayerEquipment>();
        foreach (ArrangeHero hero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (hero.heroId==pHeroID)
            {
                foreach (PlayerEquipment equipment in hero.equipments)
                {
                    equipments.Add(equipment);
                }
            }

        }
        return equipments;
    }

    /// <summary>
    /// Same approach as getEquipmentsOfHeroID, collecting skills instead of equipment.
    /// </summary>
    public static List<PlayerSkill> getSkillsOfHeroID(int pHeroID)
    {
        List <PlayerSkill> skills = new List<PlayerSkill>();
        foreach (ArrangeHero hero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (hero.heroId == pHeroID)
            {
                foreach (PlayerSkill skill in hero.skills)
                {
                    skills.Add(skill);
                }
            }
        }
        return skills;
    }

    /// <summary>
    /// Scans every seat and keeps the last match; with no match it returns a fresh ArrangeHero with
    /// default fields rather than null.
    /// </summary>
    public static ArrangeHero getArrangeHeroByOrder(int pOrder)
    {
        ArrangeHero hero;
        hero = new ArrangeHero();
        foreach (ArrangeHero arrangeHero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (pOrder == arrangeHero.order)
            {
                hero = arrangeHero;
            }
        }
        return hero;

    }
    /// <summary>
    /// Same last-match and fresh-default rule as getArrangeHeroByOrder, keyed by heroId.
    /// </summary>
    public static ArrangeHero getArrangeHeroByHeroID(int pHeroID)
    {
        ArrangeHero hero;
        hero = new ArrangeHero();
        foreach (ArrangeHero arrangeHero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (pHeroID == arrangeHero.heroId)
            {
                hero = arrangeHero;
            }
        }
        return hero;
    }

    /// <summary>
    /// Same last-match and fresh-default rule, keyed by the seat's 64-bit arrangeID.
    /// </summary>
    public static ArrangeHero getArrangeHeroByArrangeID(Int64 pArrangeID)
    {
        ArrangeHero hero;
        hero = new ArrangeHero();
        foreach (ArrangeHero arrangeHero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (pArrangeID == arrangeHero.arrangeID)
            {
                hero = arrangeHero;
            }
        }
        return hero;
    }

    /// <summary>
    /// Counts the seats whose heroId is not the -1 empty marker, e.g. heroIds 3, -1, 7 give 2.
    /// </summary>
    public static int getTakenSeatCount() {
        int count = 0;
        foreach (ArrangeHero arrangeHero in GameData.singleTon().arrangeData.arrangeHeroes) {
            if (arrangeHero.heroId!=-1) {
                count++;
            }  
        }

        return count;
    }

    /// <summary>
    /// Returns true if any seat is empty (heroId -1).
    /// </summary>
    public static bool hasNew()
    {
        
        foreach (ArrangeHero arrangeHero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (arrangeHero.heroId == -1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first matching seat's finalAttribute, or a new default HeroAttribute when no
    /// seat matches.
    /// </summary>
    public static HeroAttribute getHeroAttribute(int pHeroID)
    {
        foreach (ArrangeHero arrangeHero in GameData.singleTon().arrangeData.arrangeHeroes)
        {
            if (arrangeHero.heroId == pHeroID)
            {
                return arrangeHero.finalAttribute;
            }
        }
        return new HeroAttribute();
    }
}

public class SwitchSeatsData {
    public int requestCMD;
}




public class ArmyDataParser
{
    /// <summary>
    /// Finds the largest element starting from 0, so an empty list or all-negative values give 0;
    /// the elements are unboxed as int.
    /// </summary>
    static int getmaxvalue(ArrayList ar)
    {

        int number = 0;

        foreach (int td in ar)
        {
            if (td > number )
            {
                number = td;
            }
        }

        return number;
    }
    public static ArrangeData parseArrangeData(JSONObject pJson)
    {
        ArrangeData data = new ArrangeData();

        JSONObject heroJson = pJson.GetField("heros", JSONObject.Type.NULL);
        data.arrangeHeroes = new List<ArrangeHero>(heroJson.list.Count);

        // ar first collects every seat's order. It is then edited as seats are processed, so each
        // later seat sees the orders that earlier seats moved.
        ArrayList ar = new ArrayList();
        foreach (JSONObject item in heroJson.list)
        {
            int o = item.getInt("order");
            ar.Add(o);
        }
        //find number repeat
        
        foreach (JSONObject item in heroJson.list)
        {
            ArrangeHero arrangeHero;
            arrangeHero = new ArrangeHero();
            arrangeHero.arrangeID = item.getLong("pkid");
            arrangeHero.heroId = item.getInt("heroId");
            
            int o = item.getInt("order");
            // Counts occurrences of this seat's order in ar. On the second hit, that entry is
            // dropped and the order becomes one above the current maximum, which is appended to
            // ar. Example: orders 0, 1, 1. The first seat with 1 hits a duplicate, the maximum is
            // 1, so it becomes 2, and ar becomes 0, 1, 2. The last seat then finds 1 only once and
            // keeps it, giving final orders 0, 2, 1.
            int activeCount = 0;
            for (int i = 0;i< ar.Count; i++)
            {

                if (int.Parse(ar[i].ToString()) == o)
                {
                    activeCount++;
                    if (activeCount >= 2)
                    {
                        int maxnumber = getmaxvalue(ar);

                        ar.Add(maxnumber + 1);
                        ar.RemoveAt(i);
                        o = maxnumber + 1;
                        break;
                    }
                }
            }
            
            // Moves the order down into the first number below it that ar lacks: that number is
            // added, the old order removed, and o updated. The loop bound shrinks with o, so it
            // stops after one move. Example: orders 0, 3. At i=1 the 1 is missing, so the order
            // becomes 1 and i=2 fails 2 < 1.
            for(int i = 0;i < o; i++)
            {
                if (!ar.Contains(i))
                {
                    ar.Add(i);
                    ar.Remove(o);
                    o = i;
                }
            }
            arrangeHero.order = o;

            // Empty seats (heroId -1) keep only arrangeID, heroId and order; their equipment,
            // skill, relation and attribute fields stay null.
            if (arrangeHero.heroId != -1)
            {
                arrangeHero.level = item.getInt("grade");
                arrangeHero.exp = item.getInt("exp");
                arrangeHero.power = item.getInt("powerValue");

               
                JSONObject equipmentJson = item.GetField("equips", JSONObject.Type.NULL);
                arrangeHero.equipments = new List<PlayerEquipment>(equipmentJson.list.Count);
                foreach (JSONObject eItem in equipmentJson.list)
                {
                    PlayerEquipment equip;
                    equip = new PlayerEquipment();
                    equip.equipmentIndex = eItem.getLong("id");
                    equip.equipmentID = eItem.getInt("equipId");
                    equip.heroID = eItem.getInt("heroId");
                    equip.equipmentLevel = eItem.getInt("grade");
                    equip.refineLevel = eItem.getInt("refineLevel");
                    equip.refineValue = eItem.getInt("refineValue");

                    arrangeHero.equipments.Add(equip);
                }
                JSONObject skillJson = item.GetField("skills", JSONObject.Type.NULL);
                arrangeHero.skills = new List<PlayerSkill>(skillJson.list.Count);
                foreach (JSONObject sItem in skillJson.list)
                {
                    PlayerSkill skill;
                    skill = new PlayerSkill();
                    skill.skillIndex = sItem.getLong("id");
                    skill.skillID = sItem.getInt("skillId");
                    skill.heroID = sItem.getInt("heroId");
                    skill.skillLevel = sItem.getInt("grade");
                    skill.isTalent = sItem.getInt("isInnate");
                    skill.order = sItem.getInt("position");

                    arrangeHero.skills.Add(skill);
                }

                JSONObject relationJson = item.GetField("relationIds", JSONObject.Type.NULL);
                arrangeHero.relationIDs = new int[relationJson.list.Count];
                for (int j = 0; j < relationJson.list.Count; j++)
                {
                    JSONObject id = (JSONObject)relationJson.list[j];
                    arrangeHero.relationIDs[j] = id.n;
                }

                JSONObject attrJson = item.GetField("attr", JSONObject.Type.NULL);
                arrangeHero.finalAttribute = new HeroAttribute();
                arrangeHero.finalAttribute.ap = attrJson.getInt("ap");
                arrangeHero.finalAttribute.dp = attrJson.getInt("dp");
                arrangeHero.finalAttribute.hp = attrJson.getInt("hp");
                // The server key wl fills the mp attribute.
                arrangeHero.finalAttribute.mp = attrJson.getInt("wl");
            }

            data.arrangeHeroes.Add(arrangeHero);
        }

        return data;
    }

    public static SwitchSeatsData parseSwitchSeatsData(JSONObject pJson)
    {
        return new SwitchSeatsData() {
            requestCMD = pJson.getInt("redirectCmd")
        };
    }
}

public class ArmyDataRequester
{
    /// <summary>
    /// While hasLogined is false, it always shows the waiting indicator and sends the request.
    /// </summary>
    public static void requestArrangeData()
    {
        if (!GameData.singleTon().hasLogined)
        {
            PopViewManager.showWaiting(true);
            JSONObject json = new JSONObject();
            json.AddField("cmd", CommandName.arrangeData);
            GameData.singleTon().sendJSON(json);

        }
        else
        {

            Debugger.print("arrange !!!no send request!!!!!!");
            // After login, the request is resent only when updateStateData exists and flags
            // arrangeData; otherwise callEvent fires the arrangeData event with no network
            // traffic.
            if (GameData.singleTon().updateStateData != null && GameData.singleTon().updateStateData.updateStateDic[CommandName.arrangeData])
            {
                Debugger.print("arrange !!!has update request update!!");
                PopViewManager.showWaiting(true);
                JSONObject json = new JSONObject();
                json.AddField("cmd", CommandName.arrangeData);
                GameData.singleTon().sendJSON(json);
                // The flag is cleared after sending, so later calls use the cached data until
                // something sets it again.
                GameData.singleTon().updateStateData.updateStateDic[CommandName.arrangeData] = false;
            }else{
                Debugger.print("arrange !!!has nottttttt update request update!!");
                GameData.singleTon().callEvent(CommandName.arrangeData);
            }

        }

    }

    /// <summary>
    /// pOrderDic is read by keys 0 to Count-1, so its keys must be exactly those orders, and a gap
    /// raises KeyNotFoundException. Each entry becomes an id and order pair in key order, e.g. {0:
    /// 501, 1: 502} sends [{id:501, order:0}, {id:502, order:1}].
    /// </summary>
    public static void requestSwitchSeatsData(Dictionary<int, long> pOrderDic)
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.switchSeatsData);
        JSONObject jsonArray = new JSONObject(JSONObject.Type.ARRAY);
        json.AddField("list", jsonArray);
        for (int i = 0; i < pOrderDic.Count; i++)
        {
            JSONObject jsonItem = new JSONObject(JSONObject.Type.OBJECT);
            jsonItem.AddField("id", pOrderDic[i]);
            jsonItem.AddField("order", i);
            jsonArray.Add(jsonItem);
        }

        GameData.singleTon().sendJSON(json);
    }
}
