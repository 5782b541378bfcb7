/*
 * Success flag and tip text filled by parseBattleNPCData.
 */
using UnityEngine;

public class BattleNPCData
{
    public bool succeed;
    public string tip;
}
