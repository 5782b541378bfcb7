/// <summary>
///公告信息
/// </summary>
public struct BoardItem {
	
	public int announceID;
	
	public string title;
	
	public string content;
	
	public int type;
	
	/// <summary>
	/// Typed as AnnounceStatus, so an unset status defaults to Normal, the zero member.
	/// </summary>
	public AnnounceStatus status;
}
;
