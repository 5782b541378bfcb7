/// <summary>
/// Plain data holders: a caravan check result with two counts, and an execute result with no
/// fields.
/// </summary>
public class ActivityCaravanCheckData {
    public int caravanCount;
    public int obtainCount;
}

public class ActivityCaravanExecuteData {
}
