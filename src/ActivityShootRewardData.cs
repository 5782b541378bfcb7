/*
 * Shoot-reward state with its modes, an end time, an open flag and three reward tiers; the static
 * helpers scan the modes held in the GameData singleton.
 */
using System.Collections.Generic;

public class ActivityShootRewardCheckData
{
    public List<ShootMode> modes;
    public long endTime;
    public bool isOpen;
    public List<ShootReward> normalRewards;
    public List<ShootReward> mediumRewards;
    public List<ShootReward> highRewards;

    /// <summary>
    /// Linear search by mode number that returns the first match; with no match it returns
    /// default(ShootMode), which is null for a class or a zeroed value for a struct.
    /// </summary>
    public static ShootMode getModeByID(int pModeID)
    {
        foreach (ShootMode mode in GameData.singleTon().activityShootRewardCheckData.modes)
        {
            if (mode.mode == pModeID)
            {
                return mode;
            }
        }
        return default(ShootMode);
    }

    /// <summary>
    /// Returns true as soon as any mode has leftCount above zero, so an empty mode list gives
    /// false.
    /// </summary>
    public static bool hasAvailable()
    {
        foreach (ShootMode mode in GameData.singleTon().activityShootRewardCheckData.modes)
        {
            if (mode.leftCount > 0)
            {
                return true;
            }
        }
        return false;
    }
}

public class ActivityShootRewardExecuteData
{
}
