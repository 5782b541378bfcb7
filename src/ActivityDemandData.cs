/// <summary>
/// Demand activity records: the check reports whether a round is in progress and the next VIP level
/// and its total times, while execute and result share identical fields for tries left, gold cost,
/// bingo number, multiple and contribution.
/// </summary>
public class ActivityDemandCheckData
{
    public bool isInProcess;
    public int timesLeft;
    public int nextVipLevel;
    public int nextTotalTimes;
}

public class ActivityDemandExecuteData
{
    public int timesLeft;
    public int freeTimesLeft;
    public int goldCost;
    public int bingoNumber;
    public int multiple;
    public int gainedContribution;
}

public class ActivityDemandResultData
{
    public int timesLeft;
    public int freeTimesLeft;
    public int goldCost;
    public int bingoNumber;
    public int multiple;
    public int gainedContribution;
}
