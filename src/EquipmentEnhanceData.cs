/*
 * Holds the three levels read from an enhance reply: oldLevel, upgrade and newLevel.
 */
using UnityEngine;

public class EquipmentEnhanceData {

    public int oldLevel;
    public int upgradeLevel;
    public int newLevel;
}
