/// <summary>
/// The declare-war check and execute results carry the same three fields: a state and two remaining
/// times.
/// </summary>
public class ActivityDeclareWarCheckData
{
    public int state;
    public long timeLeftForNext;
    public long timeLeftForCurrent;
}

public class ActivityDeclareWarExecuteData 
{
    public int state;
    public long timeLeftForNext;
    public long timeLeftForCurrent;
}
