/*
 * Holds the equipment rows and finds one by equipmentID with a linear search that stops at the
 * first match.
 */
using System.Collections.Generic;

public class EquipmentPrototype
{
	public List<EquipmentData> equipments;
	public EquipmentPrototype ()
	{
	}

	public static EquipmentData getEquipmentPrototype(EquipmentPrototype pEquipmentPrototype , int pEquipID)
	{
		foreach (EquipmentData d in pEquipmentPrototype.equipments)
		{
			if (d.equipmentID == pEquipID)
			{
				return d;
			}
		}

		// An unknown ID yields default(EquipmentData).
		return default(EquipmentData);
	}
}
