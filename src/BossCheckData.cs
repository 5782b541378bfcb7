/*
 * Boss activity status. parseBossCheckData fills either the inactive group or the active group,
 * never both.
 */
using UnityEngine;

public class BossCheckData
{
    public bool isActive;

    public long nextTimeLeft;
    public string lastKillerName;
    public int lastKillerWinToken;

    public int bossModelID;
    public string bossName;
    public long thisEndTime;
}
