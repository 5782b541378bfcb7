/*
 * Holds the owned heroes and static helpers that look up, add, replace, delete and order them,
 * matching on heroID except for one delete by heroIndex. updatePlayerHero refreshes the display
 * name before storing and then calls sort(). sort() works on GameData.singleTon()'s list: quality
 * descending, then heroLevel, then new heroes moved to the front.
 */
using System.Collections.Generic;

public class PlayerHeroData
{
    public List<PlayerHero> playerHeroes;
	public PlayerHeroData ()
	{
	}
	
	public static bool hasHeroOfID(PlayerHeroData pPlayerHeroData, int pHeroID)
	{
		foreach(PlayerHero pPlayerHero in pPlayerHeroData.playerHeroes)
		{
			if(pPlayerHero.heroID == pHeroID)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the first hero with this heroID, or a new default PlayerHero on a miss.
	/// </summary>
	public static PlayerHero getPlayerHeroData(PlayerHeroData tPlayerHeroData, int pHeroID)
	{
		
		foreach(PlayerHero pPlayerHero in tPlayerHeroData.playerHeroes)
		{
			if(pPlayerHero.heroID == pHeroID)
			{
				return pPlayerHero;
			}
		}
		
		return new PlayerHero();
	}
	
	/// <summary>
	/// Rebuilds heroFinalName the same way the parser does ("Name+2" for reincarnateLevel 2). It
	/// then replaces every entry with the same heroID, or appends the hero flagged new.
	/// </summary>
	public static void updatePlayerHero(ref PlayerHeroData pPlayerHeroData, PlayerHero pPlayerHero)
	{
		string finalName;
        HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, pPlayerHero.heroID);
		
		finalName = heroData.heroName;
		pPlayerHero.heroFinalName = pPlayerHero.reincarnateLevel > 0 ? finalName + "+" + pPlayerHero.reincarnateLevel : finalName;
		
		bool hasData = false;
		for(int i = 0; i < pPlayerHeroData.playerHeroes.Count; i++)
		{
			if(pPlayerHeroData.playerHeroes[i].heroID == pPlayerHero.heroID)
			{
				pPlayerHeroData.playerHeroes[i] = pPlayerHero;
				hasData = true;
			}
		}
		
		if(!hasData)
		{
			pPlayerHero.isNew = true;
			pPlayerHeroData.playerHeroes.Add(pPlayerHero);
		}
		
		sort();
	}
	
	/// <summary>
	/// Removes the first hero with a matching heroID; the break avoids continuing a foreach over a
	/// list that was just changed.
	/// </summary>
	public static void deletePlayerHeroOfID(ref PlayerHeroData pPlayerHeroData, int pHeroID)
	{
		foreach(PlayerHero pPlayerHero in pPlayerHeroData.playerHeroes)
		{
			if(pPlayerHero.heroID == pHeroID)
			{
				pPlayerHeroData.playerHeroes.Remove(pPlayerHero);
				break;
			}
		}
	}
	
	/// <summary>
	/// Same as the delete above, but matches on heroIndex, the per-copy long ID.
	/// </summary>
	public static void deletePlayerHeroOfIndex(ref PlayerHeroData pPlayerHeroData, long pHeroIndex)
	{
		foreach(PlayerHero pPlayerHero in pPlayerHeroData.playerHeroes)
		{
			if(pPlayerHero.heroIndex == pHeroIndex)
			{
				pPlayerHeroData.playerHeroes.Remove(pPlayerHero);
				break;
			}
		}
	}
	
	public static bool hasNew()
	{
		foreach(PlayerHero everyHero in GameData.singleTon().playerHeroData.playerHeroes)
		{
			if(everyHero.isNew)
			{
				return true;
			}
		}
		return false;
	}
	
	public static void clearNewState()
	{
		for(int i=0;i<GameData.singleTon().playerHeroData.playerHeroes.Count;i++)
		{
			PlayerHero ph = GameData.singleTon().playerHeroData.playerHeroes[i];
			ph.isNew = false;
			GameData.singleTon().playerHeroData.playerHeroes[i]=ph;
		}
	}
	
	/// <summary>
	/// Uses the same bubble sort as the equipment list: prototype quality descending, ties broken
	/// by heroLevel descending, and new heroes moved ahead afterward in sorted order.
	/// </summary>
	public static void sort()
	{
		List<PlayerHero> list = GameData.singleTon().playerHeroData.playerHeroes;
		for(int i=0;i<list.Count;i++)
		{
			for(int j=0;j<list.Count-i-1;j++)
			{
				int quality1 = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,list[j].heroID).quality;
				int quality2 = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,list[j+1].heroID).quality;
				
				if(quality1 < quality2) 
				{
					PlayerHero temp = list[j];
					list[j] = list[j+1];
					list[j+1] = temp;
				}
				else if(quality1 == quality2)
				{
					if(list[j].heroLevel < list[j+1].heroLevel) 
					{
						PlayerHero temp = list[j];
						list[j] = list[j+1];
						list[j+1] = temp;
					}
				}
			}
		}
		
		if(hasNew())
		{
			List<PlayerHero> l = new List<PlayerHero>();
			int i=0;
			foreach(PlayerHero everyHero in list)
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
		
		GameData.singleTon().playerHeroData.playerHeroes = list;
	}
}
