/// <summary>
/// Two types with no fields, one for a boss battle and one for its detail.
/// </summary>
public class BattleBossData
{
}

public class BattleBossDetailData
{
}
