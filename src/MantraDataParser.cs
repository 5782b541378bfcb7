/// <summary>
/// Declares an empty parser class and an empty MantraUpgradeData holder, neither with members.
/// </summary>
public class MantraDataParser
{
}


public class MantraUpgradeData
{

}
