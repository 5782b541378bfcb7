/*
 * Boss fight screen state; isBossAlive is derived from the boss's current HP, and
 * playerFightDetails leaves out the local player.
 */
using System.Collections.Generic;

public class BossFightDetailData
{
    public long timeLeft;
    public bool isBossAlive;
    public BossDetail bossDetail;
    public InspireDetail inspireDetail;
    public RecoverDetail recoverDetail;
    public List<PlayerFightDetail> playerFightDetails;
}
