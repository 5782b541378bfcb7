/*
 * Holds a looked-up player's lineup and offers static searches over it. The static methods do not
 * use their own instance. They always read GameData.singleTon().checkPlayerData.topPlayer, so that
 * shared object must be set before any of them is called. Each lookup scans the heroes list
 * linearly and returns the first match.
 */
using UnityEngine;

/// <summary>
/// 校验玩家数据
/// </summary>
public class CheckPlayerData
{
    public TopPlayer topPlayer;

    public static TopPlayerHero getTopPlayerHeroByID(int pHeroID) {

        foreach (TopPlayerHero lphero in GameData.singleTon().checkPlayerData.topPlayer.heros)
        {
            if (lphero.heroID == pHeroID)
                return lphero;
        }

        // When no hero matches, a fresh default TopPlayerHero comes back instead of null, so
        // callers get an object either way.
        return new TopPlayerHero();
    }

    public static TopPlayerHero getTopPlayerHeroByOrder(int pOrder) {

        foreach (TopPlayerHero lphero in GameData.singleTon().checkPlayerData.topPlayer.heros)
        {
            if (lphero.order == pOrder)
                return lphero;
        }

        return new TopPlayerHero();
    }

    public static TopPlayerEquipment getTopPlayerEquipmentByID(int pHeroID, int pEquipmentID)
    {
        TopPlayerHero lphero = getTopPlayerHeroByID(pHeroID);

        foreach (TopPlayerEquipment lpequip in lphero.equipments)
        {
            if (lpequip.equipmentID == pEquipmentID)
                return lpequip;
        }
        return new TopPlayerEquipment();
    }

    public static TopPlayerSKill getTopPlayerSkillByID(int pHeroID, int pSkillID)
    {
        TopPlayerHero lphero = getTopPlayerHeroByID(pHeroID);

        foreach (TopPlayerSKill lpskill in lphero.skills)
        {
            if (lpskill.skillID == pSkillID)
                return lpskill;
        }

        return new TopPlayerSKill();
    }

    public static int getTopHeroTakenSeatCount()
    {
        int result = 0;
        foreach (TopPlayerHero lptopHero in GameData.singleTon().checkPlayerData.topPlayer.heros)
        {
            // A heroID of -1 marks an empty seat. With seats holding -1, 12 and -1, this returns
            // 1.
            if (lptopHero.heroID != -1)
                result++;
        }

        return result;
    }
}
