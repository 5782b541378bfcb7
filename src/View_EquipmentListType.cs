/*
 * Selects between a normal and a choosing mode for equipment lists.
 */
using UnityEngine;

public enum View_EquipmentListType
{
	Normal,
	Choose
}
