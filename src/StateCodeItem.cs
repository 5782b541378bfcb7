/// <summary>
/// 状态码信息。
/// </summary>
public struct StateCodeItem{
	
	/// <summary>
	/// Maps one numeric state code to its message text.
	/// </summary>
	public int stateCode;
	
	public string stateMsg;
};
