/*
 * Turns server JSON replies into login, register, game server, server list, server choice and
 * certification objects. parseServerListData runs each serverData entry through parseGameServer.
 * It keeps the list sorted by serverID from high to low as entries arrive.
 */
using System.Collections.Generic;

public class ServerDataParser {
	public ServerDataParser ()
	{
	}
	
	public static ServerLoginData parseServerLoginData(JSONObject pJson)
	{
		ServerLoginData _serverLoginLogic = new ServerLoginData ();
		_serverLoginLogic.userName = pJson.getStr("username");
		_serverLoginLogic.password = pJson.getStr("password");
		
		_serverLoginLogic.accountID = pJson.getLong("accountId");
		
		return _serverLoginLogic;
	}
	
	public static ServerRegisterData parseServerRegisterData(JSONObject pJson)
	{
		ServerRegisterData _serverRegisterLogic = new ServerRegisterData ();
		_serverRegisterLogic.userName = pJson.getStr("username");
		_serverRegisterLogic.password = pJson.getStr("password");
		
		return _serverRegisterLogic;
	}
	
	public static GameServer parseGameServer(JSONObject pJson)
	{
		GameServer _gameServer = new GameServer ();
		
		_gameServer.serverID = pJson.getInt("serverId");
		_gameServer.identity = pJson.getStr("identity");
		_gameServer.servername = pJson.getStr("name");
		_gameServer.ipAddress = pJson.getStr("ip");
		_gameServer.port = pJson.getInt("port");
		// Only status 1 marks the server accessible; any other value gives false.
		_gameServer.accessible = ((pJson.getInt("status") == 1) ? true : false);
		_gameServer.type = pJson.getInt("type");
		
		return _gameServer;
	}
	
	public static ServerListData parseServerListData(JSONObject pJson)
	{
		ServerListData _serverListData = new ServerListData ();
		_serverListData.gameServers = new List<GameServer>();
		
		JSONObject _jsonObj = pJson.GetField("serverData");		
		foreach(JSONObject pObj in _jsonObj.list)
		{
			GameServer _gameServer = parseGameServer(pObj);
			
			// 按照serverID从大到小排列
			int _insertPos = 0;
			// The insert position is the number of servers already listed with a larger ID. IDs
			// arriving as 3, 7, 5 give [3], then [7,3], then [7,5,3]. An equal ID is placed before
			// the existing one.
			for(int i=0; i<_serverListData.gameServers.Count; i++)
			{
				if(_gameServer.serverID < _serverListData.gameServers[i].serverID)
				{
					_insertPos += 1;
				}
			}
			
			// A position equal to Count means the smallest ID so far, which goes to the end.
			if( _insertPos == _serverListData.gameServers.Count )
			{
				_serverListData.gameServers.Add(_gameServer);	
			}
			else
			{
				_serverListData.gameServers.Insert(_insertPos, _gameServer);
			}
		}
		
		return _serverListData;
	}
	
	public static ServerChooseData parseServerChooseData(JSONObject pJson)
	{
		ServerChooseData _data = new ServerChooseData ();
		_data.ipAddress = pJson.getStr("ip");
		_data.port = pJson.getInt("port");
		
		return _data;
	}
	
	public static ServerCertificationData parseServerCertificationData(JSONObject pJson, int pCodeState)
	{
		// State 1 fills the connection fields and state 2 the queue fields. Any other state
		// returns an object with every field at its default.
		ServerCertificationData _data = new ServerCertificationData ();
		
		if(pCodeState == 1)		// 需要鉴权
		{
			_data.username = pJson.getStr("username");
			_data.serverID = pJson.getInt("serverId");
			_data.ipAdress = pJson.getStr("ip");
			_data.port = pJson.getInt("port");
		}
		else if(pCodeState == 2)	// 需要排队
		{
			_data.queueLength = pJson.getInt("length");
			_data.position = pJson.getInt("position");
			_data.waitSeconds = pJson.getInt("aboutSeconds");
			_data.nextRequestSeconds = pJson.getInt("requestSeconds");
		}
		
		return _data;
	}
	
}
