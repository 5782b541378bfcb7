/// <summary>
/// The visit-emperor check, execute and retrieve results all carry the same four fields: a state,
/// current and max counts, and a retrieveGold amount.
/// </summary>
public class ActivityVisitEmperorCheckData
{
    public int state;
    public int currentCount;
    public int maxCount;
    public int retrieveGold;
}

public class ActivityVisitEmperorExecuteData
{
    public int state;
    public int currentCount;
    public int maxCount;
    public int retrieveGold;
}

public class ActivityVisitEmperorRetrieveData
{
    public int state;
    public int currentCount;
    public int maxCount;
    public int retrieveGold;
}
