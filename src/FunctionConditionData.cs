/// <summary>
/// 功能开放条件要求数据
/// </summary>
public struct FunctionConditionData{
	
	public int functionID;
	
	/// <summary>
	/// errorMsg is text kept with the condition, beside a numeric type and a numeric condition
	/// value.
	/// </summary>
	public string errorMsg;
	
	public int type;
	
	public int condition;
}
