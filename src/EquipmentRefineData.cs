/*
 * Holds the equipment as it stands after a refine, parsed from "equip".
 */
using UnityEngine;

public class EquipmentRefineData
{

    public PlayerEquipment newEquipment;
}
