/// <summary>
/// Cumulative-login state; isOver is true once the shared count reaches the configured login count
/// and canTake is false, e.g. count 7 of 7 with canTake false.
/// </summary>
public class ActivityCumulationLoginCheckData {
    public int count;
    public bool canTake;

    public static bool isOver()
    {
        return GameData.singleTon().activityCumulationLoginCheckData.count >= GameData.singleTon().cumulationLoginPrototype.cumulationLogins.Count
            && !GameData.singleTon().activityCumulationLoginCheckData.canTake;
    }
}

public class ActivityCumulationLoginExecuteData {
}
