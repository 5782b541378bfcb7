/// <summary>
/// 我的成绩
/// </summary>
public struct MyGrade
{
	
	/// <summary>
	/// A bool placed beside the rank, name, damage, tokens and contribution; damage alone is a
	/// 64-bit long.
	/// </summary>
	public bool hasJoined;
	
	public int myRank;
	
	public string myName;
	
	public long myDamage;
	
	public int tokenCount;
	
	public int contribution;
}
