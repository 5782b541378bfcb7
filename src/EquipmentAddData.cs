/*
 * Holds the hero id and the newly added equipment from an add reply.
 */
using UnityEngine;

public class EquipmentAddData {

    public int heroID;
    public PlayerEquipment newEquipment;

}
