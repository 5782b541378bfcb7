/// <summary>
/// 恢复明细
/// </summary>
public struct RecoverDetail {
	
	public int effectPoint;
	
	public int goldCost;
	
	/// <summary>
	/// recoverTime and maxRecoverTime are longs, unlike the int effect point and gold cost.
	/// </summary>
	public long recoverTime;
	
	public long maxRecoverTime;
};
