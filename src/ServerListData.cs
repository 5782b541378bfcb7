/*
 * Holds the game server list. getGamServerByID searches the list stored in GameData, not this
 * instance, and returns a new GameServer with serverID -1 when none matches.
 */
using System.Collections.Generic;

public class ServerListData {
	public List<GameServer> gameServers;
	
	public static GameServer getGamServerByID(int pServerID)
	{
		foreach(GameServer item in GameData.singleTon().serverListData.gameServers)
		{
			if(item.serverID == pServerID)
			{
				return item;
			}
		}
		
		GameServer _itemServer = new GameServer();
		_itemServer.serverID=-1;
		return _itemServer;
	}
}
