/// <summary>
/// 属性增加数值
/// </summary>
public struct AttributeIncrement{
	
	// Ap的增加数值
	public int apIncrement;
	
	// Dp的增加数值
	public int dpIncrement;
	
	// Hp的增加数值
	public int hpIncrement;
	
	// Mp的增加数值
	public int mpIncrement;
};
