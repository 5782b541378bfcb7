/*
 * Holds a participant count and the ranked player list for a ranking.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightThroughRankData {

    public int personNumber;      // 参与团队战斗人数
    public List<FightThroughRankPlayer> rankPlayers;    // 排行榜

}
