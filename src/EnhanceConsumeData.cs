/// <summary>
/// 强化消耗的数据
/// </summary>
public struct EnhanceConsumeData {
	
	public int level;

	public int type;
	
	/// <summary>
	/// One consume amount for each colour tier, kept together under a single level and type.
	/// </summary>
	public int whiteConsume;
	
	public int greenConsume;
	
	public int blueConsume;
	
	public int purpleConsume;
};
