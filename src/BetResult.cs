/// <summary>
/// 摇奖结果
/// </summary>
public struct BetResult
{
	
	public string result;
	
	public int number1;
	
	public int number2;
	
	public int number3;
	
	/// <summary>
	/// sum is stored as its own field and is not computed here from the three numbers.
	/// </summary>
	public int sum;
};
