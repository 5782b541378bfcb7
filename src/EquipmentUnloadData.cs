/*
 * Holds the equipment taken off a hero, parsed from the "equip" field.
 */
using UnityEngine;

public class EquipmentUnloadData {

    public PlayerEquipment unloadEquipment;

}
