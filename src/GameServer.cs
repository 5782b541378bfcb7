/// <summary>
/// 游戏服务器
/// </summary>
public struct GameServer {
	
	public int serverID;
	
	public string identity;
	
	// 服务器的名称
	public string servername;
	
	/// <summary>
	/// The address is held as a string and the port as a plain int, with no range check here.
	/// </summary>
	public string ipAddress;
	
	public int port;
	
	//	是否开启这个服务器
	public bool accessible;
	
	//	服务器的类型
	public int type;
};
