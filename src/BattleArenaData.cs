/// <summary>
/// Two types with no fields, one for an arena battle and one for its detail.
/// </summary>
public class BattleArenaData
{
}

public class BattleArenaDetailData
{
}
