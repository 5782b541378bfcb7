/// <summary>
/// 游戏小贴士
/// </summary>
public struct TipData {
	
	public int tipID;
	
	public string tipContent;

	/// <summary>
	/// minLevel and maxLevel form a pair of int bounds stored with the tip text.
	/// </summary>
	public int minLevel;

	public int maxLevel;
}
