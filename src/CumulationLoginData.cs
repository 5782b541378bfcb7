/// <summary>
/// 累计登录
/// </summary>
public struct CumulationLoginData {
	
	/// <summary>
	/// count is an int paired with display text: title, description, icon and content strings.
	/// </summary>
	public int count;
	
	public string title;
	
	public string description;
	
	public string icon;
	
	public string content ;
};
