/// <summary>
/// 鉴定模式
/// </summary>
public struct ShootMode{

	public int mode;
	
	/// <summary>
	/// costType and costValue are raw ints; leftCount sits alongside them as a separate counter.
	/// </summary>
	public int costType;
	
	public int costValue;
	
	public int leftCount;
};
