/*
 * Holds hero soul counts and helpers that find, add or replace by heroID, delete by heroIndex, and
 * order the list. Ordering reuses the hero prototype quality, breaks ties by soulCount, and then
 * moves new entries to the front, always on the list held in GameData.singleTon().
 */
using System.Collections.Generic;

public class PlayerHeroSoulData
{
	public List<PlayerHeroSoul> playerHeroSouls;
	
	public PlayerHeroSoulData ()
	{
	}
	
	/// <summary>
	/// Returns the first soul entry with this heroID, or a new default PlayerHeroSoul when none
	/// matches.
	/// </summary>
	public static PlayerHeroSoul getPlayerHeroSoulByID(PlayerHeroSoulData pPlayerHeroSoulData, int pHeroID)
	{
		
		foreach(PlayerHeroSoul pPlayerHeroSoul in pPlayerHeroSoulData.playerHeroSouls)
		{
			if(pPlayerHeroSoul.heroID == pHeroID)
			{
				return pPlayerHeroSoul;
			}
		}
		
		return new PlayerHeroSoul();
	}
	
	/// <summary>
	/// Replaces every entry with the same heroID; with no match, the entry is appended flagged new.
	/// sort() then reorders the global list, not pPlayerHeroSoulData.
	/// </summary>
	public static void updatePlayerHeroSoul(ref PlayerHeroSoulData pPlayerHeroSoulData, PlayerHeroSoul pPlayerHeroSoul)
	{
		bool hasData = false;
		for(int i = 0; i < pPlayerHeroSoulData.playerHeroSouls.Count; i++)
		{
			if(pPlayerHeroSoulData.playerHeroSouls[i].heroID == pPlayerHeroSoul.heroID)
			{
				pPlayerHeroSoulData.playerHeroSouls[i] = pPlayerHeroSoul;
				hasData = true;
			}
		}
		
		if(!hasData)
		{
			pPlayerHeroSoul.isNew = true;
			pPlayerHeroSoulData.playerHeroSouls.Add(pPlayerHeroSoul);
		}
		
		sort();
	}
	
	public static void deletePlayerHeroSoulOfIndex(ref PlayerHeroSoulData pPlayerHeroSoulData, long pHeroIndex)
	{
		foreach(PlayerHeroSoul pPlayerHeroSoul in pPlayerHeroSoulData.playerHeroSouls)
		{
			// Logs the target index and each scanned entry's index, one line per entry until a
			// match is found.
			Debugger.print("delete hero soul :: " + pHeroIndex + "  movvvvv:: " + pPlayerHeroSoul.heroIndex);
			if(pPlayerHeroSoul.heroIndex == pHeroIndex)
			{
				// The break is required: continuing the foreach after Remove would throw
				// InvalidOperationException.
				pPlayerHeroSoulData.playerHeroSouls.Remove(pPlayerHeroSoul);
				break;
			}
		}
	}
	
	public static bool hasNew()
	{
		foreach(PlayerHeroSoul everyHeroSoul in GameData.singleTon().playerHeroSoulData.playerHeroSouls)
		{
			if(everyHeroSoul.isNew)
			{
				return true;
			}
		}
		return false;
	}
	
	public static void clearNewState()
	{
		for(int i=0;i<GameData.singleTon().playerHeroSoulData.playerHeroSouls.Count;i++)
		{
			PlayerHeroSoul phs = GameData.singleTon().playerHeroSoulData.playerHeroSouls[i];
			phs.isNew = false;
			GameData.singleTon().playerHeroSoulData.playerHeroSouls[i]=phs;
		}
	}
	
	/// <summary>
	/// Bubble sort by hero prototype quality descending, then soulCount descending, so two souls of
	/// equal quality with counts 3 and 8 end up as 8, 3. New entries are moved to the front
	/// afterward.
	/// </summary>
	public static void sort()
	{
		List<PlayerHeroSoul> list = GameData.singleTon().playerHeroSoulData.playerHeroSouls;
		for(int i=0;i<list.Count;i++)
		{
			for(int j=0;j<list.Count-i-1;j++)
			{
				int quality1 = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,list[j].heroID).quality;
				int quality2 = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,list[j+1].heroID).quality;
				
				if(quality1 < quality2) 
				{
					PlayerHeroSoul temp = list[j];
					list[j] = list[j+1];
					list[j+1] = temp;
				}
				else if(quality1 == quality2)
				{
					if(list[j].soulCount < list[j+1].soulCount) 
					{
						PlayerHeroSoul temp = list[j];
						list[j] = list[j+1];
						list[j+1] = temp;
					}
				}
			}
		}
		
		if(hasNew())
		{
			List<PlayerHeroSoul> l = new List<PlayerHeroSoul>();
			int i=0;
			foreach(PlayerHeroSoul everyHero in list)
			{
				if(everyHero.isNew)
				{
					l.Insert(i,everyHero);
					i++;
				}else
				{
					l.Add(everyHero);
				}
			}
			list = l;
		}
		GameData.singleTon().playerHeroSoulData.playerHeroSouls = list;
	}
}
