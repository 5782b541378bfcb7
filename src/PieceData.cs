/// <summary>
/// 武将碎片
/// </summary>
public struct PieceData {
	
	public int pieceID;
	
	/// <summary>
	/// A piece carries a skillID and an order alongside its name, des and image strings.
	/// </summary>
	public int skillID;
	
	public int order;
	
	public string name;
	
	public string des;
	
	public string image;
}
;
