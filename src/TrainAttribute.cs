/// <summary>
/// 培养增加数值
/// </summary>
public struct TrainAttribute{
	
	// 经验消耗
	public int potentialConsume;
	
	// Ap的增加数值
	public int apChanged;
	
	// Dp的增加数值
	public int dpChanged;
	
	// Hp的增加数值
	public int hpChanged;
	
	// Mp的增加数值
	public int mpChanged;
};
