/// <summary>
/// 鼓舞明细
/// </summary>
public struct InspireDetail {
	
	public int effectPoint;
	
	/// <summary>
	/// Holds the same effectPoint and goldCost pair as RecoverDetail, but with an availability flag
	/// in place of times.
	/// </summary>
	public int goldCost;
	
	public bool isAvailable;
};
