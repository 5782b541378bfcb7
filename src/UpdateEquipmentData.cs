/*
 * Carries one public list of UpdateEquipment entries, null until something assigns it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateEquipmentData
{
	public List<UpdateEquipment> updateEquipments;
}
