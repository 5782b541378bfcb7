/// <summary>
/// Gold tree state; hasAvailable compares the shared record's counts, so 2 of 3 gives true and 3 of
/// 3 gives false.
/// </summary>
public class ActivityGoldTreeCheckData
{
    public int dayLeft;
    public int currentCount;
    public int totalCount;
    public int cost;
    public int currentGold;
    public static bool hasAvailable()
    {
        return GameData.singleTon().activityGoldTreeCheckData.currentCount < GameData.singleTon().activityGoldTreeCheckData.totalCount;
    }
}

public class ActivityGoldTreeExecuteData
{
    public int rewardGold;
}
