/// <summary>
/// 公告的类型
/// </summary>
public enum AnnounceStatus {
	
	/// <summary>
	/// Zero is Normal, so a default-initialised status reads as Normal rather than New or Hot.
	/// </summary>
	Normal 	= 0, 
	
	New 	= 1, 
	
	Hot 	= 2, 
};
