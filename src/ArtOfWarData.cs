/// <summary>
/// 兵法数据
/// </summary>
public struct ArtOfWarData {
	
	/// <summary>
	/// A catalogue record in which quality and type are held as raw ints rather than enums.
	/// </summary>
	public int artOfWarID;
	
	public string name;
	
	public string description;
	
	public int quality;
	
	public int type;
};
