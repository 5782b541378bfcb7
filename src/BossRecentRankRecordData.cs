/*
 * Rank-record IDs kept in ascending order by the parser.
 */
using System.Collections.Generic;

public class BossRecentRankRecordData
{
    public List<long> recentRankIDs;
}
