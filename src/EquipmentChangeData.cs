/*
 * Holds a hero id together with the incoming and outgoing equipment of a swap.
 */
using UnityEngine;

public class EquipmentChangeData {

    public int heroID;
    public PlayerEquipment newEquipment;
    public PlayerEquipment oldEquipment;

}
