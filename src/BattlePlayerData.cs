/*
 * Success flag and tip text filled by parseBattlePlayerData.
 */
using UnityEngine;

public class BattlePlayerData
{
    public bool succeed;
    public string tip;
}
