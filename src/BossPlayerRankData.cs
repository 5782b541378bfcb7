/*
 * One boss ranking page with rows kept sorted by rank, plus killer and own grade.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPlayerRankData
{
    public long rankID;
    public string rankName;
    public int order;
    public long totalHP;
    public long totalDamage;
    public List<BossPlayerRankItem> playerRanks;

    public BossKiller killer;
    public MyGrade myGrade;
}
