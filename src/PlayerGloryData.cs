/*
 * Holds the player's glory list and finds a glory by gloryID in GameData's list, returning a
 * default PlayerGlory when none matches.
 */
using System.Collections.Generic;

public class PlayerGloryData
{
	public List<PlayerGlory> playerGlories;
	
	public PlayerGloryData ()
	{
	}
	
	public static PlayerGlory getPlayerGloryByID(int pGloryID)
	{
		foreach(PlayerGlory everGlory in GameData.singleTon().playerGloryData.playerGlories)
		{
			if(everGlory.gloryID == pGloryID)
			{
				return everGlory;
			}
		}
		return new PlayerGlory();
	}
}
