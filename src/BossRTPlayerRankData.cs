/*
 * Total and own damage with live ranking rows in reply order.
 */
using UnityEngine;

public class BossRTPlayerRankData
{
    public long totalDamage;
    public long myDamage;
    public System.Collections.Generic.List<PlayerRTDamage> playerRTDamages;
}
