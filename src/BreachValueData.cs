/// <summary>
/// 突破数据
/// </summary>
public struct BreachValueData
{
	
	/// <summary>
	/// Pairs a quality and a breach count with potential points and a required soul amount.
	/// </summary>
	public int breachID;
	
	public int quality;
	
	public int breachCount;
	
	public int potentialPoint;
	
	public int requiredSoul;
}
