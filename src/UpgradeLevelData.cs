/*
 * Holds a level number together with gold, silver and hero integers.
 */
using UnityEngine;

public class UpgradeLevelData {

    public int Level;
    public int gold;
    public int silver;
    public int hero;
}
