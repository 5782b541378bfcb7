/*
 * Holds the player's owned equipment list and static helpers that look up, add, replace, remove
 * and order entries. Lookups match on equipmentIndex, the per-item long ID, and a miss returns a
 * default PlayerEquipment. Adding or replacing calls sort(), which orders the list held in
 * GameData.singleTon() by prototype quality, then by level, and moves entries flagged isNew to the
 * front. hasNew and clearNewState read and reset that flag on the same global list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerEquipmentData
{
    public List<PlayerEquipment> playerEquipments;
	public PlayerEquipmentData ()
	{
	}
	
	public static bool hasEquipmentOfIndex(PlayerEquipmentData pPlayerEquipmentData, long pEquipIndex)
	{
		foreach(PlayerEquipment pPlayerEquipment in pPlayerEquipmentData.playerEquipments)
		{
			if(pPlayerEquipment.equipmentIndex == pEquipIndex)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public static PlayerEquipment getPlayerEquipmentData(PlayerEquipmentData pPlayerEquipmentData, long pEquipIndex)
	{
		
		foreach(PlayerEquipment pPlayerEquipment in pPlayerEquipmentData.playerEquipments)
		{
			if(pPlayerEquipment.equipmentIndex == pEquipIndex)
			{
				return pPlayerEquipment;
			}
		}
		
		// A miss returns a fresh default instance rather than null, so callers that need to know
		// whether the item exists should use hasEquipmentOfIndex.
		return new PlayerEquipment();
	}

	/// <summary>
	/// Counts the entries in GameData's list whose prototype equipmentType equals pType. Every
	/// equipmentID must resolve in the equipment prototype table.
	/// </summary>
	public static int getEquipmentCountByType(int pType)
	{
		int num = 0;
		foreach(PlayerEquipment everyPayerEquip in GameData.singleTon().playerEquipmentData.playerEquipments)
		{
			EquipmentData everydata = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype,everyPayerEquip.equipmentID);
			if(pType == everydata.equipmentType)
			{
				num ++;
			}
		}

		return num;
	}
	
	/// <summary>
	/// Replaces every entry with the same equipmentIndex; there is no break, so duplicate entries
	/// are all replaced. With no match, the item is added and flagged new, unless its
	/// equipmentLevel is 0, in which case it is dropped.
	/// </summary>
	public static void updatePlayerEquipment(ref PlayerEquipmentData pPlayerEquipmentData, PlayerEquipment pPlayerEquipment)
	{
		bool hasData = false;
		for(int i = 0; i < pPlayerEquipmentData.playerEquipments.Count; i++)
		{
			if(pPlayerEquipmentData.playerEquipments[i].equipmentIndex == pPlayerEquipment.equipmentIndex)
			{
				pPlayerEquipmentData.playerEquipments[i] = pPlayerEquipment;
				hasData = true;
			}
		}
		
		if(!hasData && pPlayerEquipment.equipmentLevel!=0)
		{
			pPlayerEquipment.isNew = true;
			pPlayerEquipmentData.playerEquipments.Add(pPlayerEquipment);
		}
		
		// sort() always works on the list held by GameData.singleTon(), not on
		// pPlayerEquipmentData.
		sort();
	}
	
	public static void deletePlayerEquipmentOfIndex(ref PlayerEquipmentData pPlayerEquipmentData, long pEquipmentIndex)
	{
		foreach(PlayerEquipment pPlayerEquipment in pPlayerEquipmentData.playerEquipments)
		{
			if(pPlayerEquipment.equipmentIndex == pEquipmentIndex)
			{
				pPlayerEquipmentData.playerEquipments.Remove(pPlayerEquipment);
				// The break is required: continuing a foreach after removing from its list throws
				// InvalidOperationException.
				break;
			}
		}
	}
	
	/// <summary>
	/// Computes initialValue + additionValue × (level − 1) + floor(level / 10) × refineAddition ×
	/// refineLevel, then floors the total. Example: initialValue 100, additionValue 5, level 23,
	/// refineAddition 2 and refineLevel 3 give 100 + 110 + 2 × 6 = 222. Below level 10, refining
	/// adds nothing.
	/// </summary>
	public static int getEquipmentFinalValue(PlayerEquipment pPlayerEquipment, EquipmentData pEquipmentData)
	{
		float finalValue = pEquipmentData.initialValue + 
			pEquipmentData.additionValue * (pPlayerEquipment.equipmentLevel - 1) + 
				(Mathf.FloorToInt(pPlayerEquipment.equipmentLevel / 10f) * 
				 (pEquipmentData.refineAddition * pPlayerEquipment.refineLevel));

		return Mathf.FloorToInt(finalValue);
	}
	
	/// <summary>
	/// Same formula as the overload above, but takes the level and refine level directly instead of
	/// a PlayerEquipment.
	/// </summary>
	public static int getEquipmentFinalValue(int pLevel, int pRefineLevel, EquipmentData pEquipmentData)
	{
		float finalValue = pEquipmentData.initialValue + 
			pEquipmentData.additionValue * (pLevel - 1) + 
				(Mathf.FloorToInt(pLevel / 10f) * 
				 (pEquipmentData.refineAddition * pRefineLevel));
		return Mathf.FloorToInt(finalValue);
	}
	
	public static bool hasNew()
	{
		foreach(PlayerEquipment everyEqu in GameData.singleTon().playerEquipmentData.playerEquipments)
		{
			if(everyEqu.isNew)
			{
				return true;
			}
		}
		return false;
	}
	
	public static void clearNewState()
	{
		for(int i=0;i<GameData.singleTon().playerEquipmentData.playerEquipments.Count;i++)
		{
			// Each element is read, changed and written back by index, which keeps the change even
			// if PlayerEquipment is a value type.
			PlayerEquipment pe = GameData.singleTon().playerEquipmentData.playerEquipments[i];
			pe.isNew = false;
			GameData.singleTon().playerEquipmentData.playerEquipments[i]=pe;
		}
	}
	
	/// <summary>
	/// Bubble sort, descending by prototype quality and then by equipmentLevel. Swaps happen only
	/// when the left key is strictly smaller, so entries with equal keys keep their order.
	/// </summary>
	public static void sort()
	{
		List<PlayerEquipment> list = GameData.singleTon().playerEquipmentData.playerEquipments;
		for(int i=0;i<list.Count;i++)
		{
			for(int j=0;j<list.Count-i-1;j++)
			{
				int quality1 = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype,list[j].equipmentID).quality;
				int quality2 = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype,list[j+1].equipmentID).quality;
				
				if(quality1 < quality2)
				{
					PlayerEquipment temp = list[j];
					list[j] = list[j+1];
					list[j+1] = temp;
				}
				else if(quality1 == quality2)
				{
					if(list[j].equipmentLevel < list[j+1].equipmentLevel)
					{
						PlayerEquipment temp = list[j];
						list[j] = list[j+1];
						list[j+1] = temp;
					}
				}
			}
		}
		
		// When any entry is new, a second pass moves new entries to the front while keeping their
		// sorted order. Insert uses i, the count of new items placed so far, so A, B*, C, D*
		// becomes B*, D*, A, C.
		if(hasNew())
		{
			List<PlayerEquipment> l = new List<PlayerEquipment>();
			int i=0;
			foreach(PlayerEquipment everyHero in list)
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
		GameData.singleTon().playerEquipmentData.playerEquipments = list;
	}
}
